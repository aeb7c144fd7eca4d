using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Drawing.Drawing2D;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.ServiceModel;
using System.ServiceProcess;
using System.Timers;
using System.Windows.Forms;
using System.Xml.Serialization;
using Autofac;
using Newtonsoft.Json;
using QUAVORIX.Core.CommonLogic;
using QUAVORIX.Core.Configuration;
using QUAVORIX.Core.DataClasses;
using QUAVORIX.Core.Debug;
using QUAVORIX.DbHelper;
using QUAVORIX.DbUpdate.Shared;
using QUAVORIX.FrontEnd.BusinessLogic.Plugins.Events;
using QUAVORIX.FrontEnd.Devices.SharedInterfaces;
using QUAVORIX.FrontEnd.BusinessLogic.Adapters;
using QUAVORIX.FrontEnd.BusinessLogic.Adapters.Repositories;
using QUAVORIX.FrontEnd.BusinessLogic.Adapters.Services;
using QUAVORIX.FrontEnd.BusinessLogic.Managers.BarcodeManager.Results;
using QUAVORIX.FrontEnd.BusinessLogic.Managers.DatabaseManager.Dtos;
using QUAVORIX.FrontEnd.BusinessLogic.Managers;
using QUAVORIX.FrontEnd.BusinessLogic.Managers.Subsidies;
using QUAVORIX.FrontEnd.Server;
using QUAVORIX.FrontEnd.UserInterface.Controls;
using QUAVORIX.FrontEnd.UserInterface.Interfaces;
using QUAVORIX.Promotion.Interop;
using QUAVORIX.Serialization;
using QUAVORIX.SharedData;
using QUAVORIX.SharedLogic;

namespace QUAVORIX.FrontEnd.BusinessLogic.Plugins
{
	using Events;


    public partial class PluginManager
	{

		/// <summary>
		/// Pairs a loaded add-on instance with the assembly data it came from. Assembly and
		/// FullFileName are read through PluginAssemblyData, so they reflect whatever that object
		/// holds rather than a copy taken at construction.
		/// </summary>
		public class PluginData
		{
			internal readonly PluginAssemblyData PluginAssemblyData;

			public Assembly Assembly
			{
				get { return PluginAssemblyData.Assembly; }
			}

			public string Version { get; set; }

			public string DictionaryFile { get; set; }

			public string FullFileName
			{
				get { return PluginAssemblyData.FullName; }
			}

			public string FriendlyName
			{
				// Falls back to a fixed label when no file name is known, so log and UI text
				// always has something to show.
				get { return String.IsNullOrEmpty(FullFileName) ? "Unknown Plugin" : Path.GetFileName(FullFileName); }
			}

			public IPlugin Interface { get; protected set; }

			public string PluginName
			{
				// Uses the runtime type of the instance, so two add-on classes from the same
				// assembly get different names.
				get { return Interface.GetType().FullName; }
			}

			public PluginData(PluginAssemblyData pluginAssemblyData, IPlugin pluginInterface)
			{
				PluginAssemblyData = pluginAssemblyData;
				Interface = pluginInterface;
			}

			/// <summary>
			/// Select is lazy: each enumeration of the result builds new PluginData objects.
			/// Materialise it if instances must stay the same across passes.
			/// </summary>
			public static IEnumerable<PluginData> From(IEnumerable<IPlugin> pluginInstances)
			{
				return pluginInstances.Select(FromInstance);
			}

			private static PluginData FromInstance(IPlugin pluginInstance)
			{
				// The assembly is looked up from the instance's concrete type, not from the file
				// it was loaded from.
				return new PluginData(PluginAssemblyData.From(Assembly.GetAssembly(pluginInstance.GetType())), pluginInstance);
			}

		}


		public delegate void BeforeSearchCustomerByCardNumEvent(String cardNum, bool balanceOnCard, ref bool processed, out DbCustomer customer, out byte[] suspendedTransaction, out int suspensionShopID);
		public delegate void BeforeSearchCustomerByDescriptionEvent(String description, bool includeNoManualInput, ref bool processed, out DbCodeDescription[] customers);

		public delegate void BeforeEstimatePromotionActionEvent(List<TmpPromotion> validPromotions, TmpPromotion promo, TmpPromotionAction action, Transaction transaction, Transaction promotedTransaction, ref bool processed);
		public delegate void BeforeGetBarcodeDataEvent(string barcode, ref DbBarcode barcodeData, ref bool processed);
		public delegate void BeforeGetArticleDataEvent(int articleID, string articleCode, ref DbArticle articleData, ref bool processed);
		public delegate void BeforeGetArticlesByDescriptionEvent(string description, int searchType, ref DbArticle[] articles);

		/// <summary>
		/// Handlers receive a null sender and a shared argument object. After all handlers have
		/// run, only the final value of AbortOperation counts, so a later handler can undo an
		/// earlier one's abort.
		/// </summary>
		public event EventHandler<BeforeMergeTransItemEventArg> OnBeforeMergeTransItem;
		/// <summary>Executed before merging a source item into the destination item</summary>
		///
		/// <returns>whether the standard operation should proceede</returns>
		internal Boolean BeforeMergeTransItem(TransItem destTransItem, TransItem sourceTransItem)
		{
			// With no subscribers the merge always proceeds.
			Boolean abortOperation = false;

			if (OnBeforeMergeTransItem != null)
			{
				var eventArg = new BeforeMergeTransItemEventArg
				{
					DestTransItem = destTransItem,
					SourceTransItem = sourceTransItem
				};

				// AbortOperation must be read only after this call, because handlers report back
				// by mutating eventArg.
				InvokeDelegate("OnBeforeMergeTransItem", OnBeforeMergeTransItem, new object[] { null, eventArg });

				abortOperation = eventArg.AbortOperation;
			}

			// Inverted on return: true means "continue with the standard merge", not "aborted".
			return !abortOperation;
		}

		public delegate bool SplitMoveItem(TransItem item, ref ArrayList itemsToSplit);


		public delegate void ValidateRequestedTransNumMultishopEvent(ref int transNum, ref DateTime transDate, ref string shopCode, ref int tillID, ref bool isValid);

		public event EventHandler<MSPSaveTransactionArgs> OnMSPSaveTransaction;

		/// <summary>Replaces the save of the transaction</summary>
		/// <param name="transaction">The transaction being saved.</param>
		/// <returns>False when a plugin saved the transaction, true otherwise.</returns>
		internal Boolean MSPSaveTransaction(Transaction transaction)
		{
			// With no subscribers the method returns true and the standard save runs.
			Boolean abortOperation = false;
			if (OnMSPSaveTransaction != null)
			{
				var eventArg = new MSPSaveTransactionArgs
				{
					Transaction = transaction,
					Processed = false
				};

				InvokeDelegate("OnMSPSaveTransaction", OnMSPSaveTransaction, new object[] { null, eventArg });
				// Processed set by any handler means an add-on already saved the transaction. The
				// caller gets false and must skip its own save, or the transaction is saved twice.
				abortOperation = eventArg.Processed;
			}
			return !abortOperation;
		}

		public delegate void GetScalingPeriodDelegate(ScalingPeriodReferenceData dataIn, ScalingPeriodMutableData dataInOut);
		public delegate void GetCheckPeriodDelegate(CheckPeriodReferenceData dataIn, CheckPeriodMutableData dataInOut);

		public delegate void GetCustomSubsidiesDelegate(int customerId, ref ISubsidyManagement customizedSubsidies);
		public delegate void ApplySubsidyDelegate(int numPassages, Boolean allowPromptAmount, ISubsidyManagement availableSubsidies, ref TransSubsidy appliedSubsidy);
		public delegate void SetSubsidizedValueDelegate(TransItem myItem, ref bool processed);
		public delegate void BeforeCalculateSubsidyAmountEvent(TransSubsidy transSubsidy, decimal subsidizedItems, ref decimal subsidizedTotal, ref decimal balanceValue, ref bool processed);

		public event BeforePrintExpenseNote OnBeforePrintExpenseNote;
		/// <summary>
		/// Unlike the EventArgs-based hooks, the values are passed positionally. The array order
		/// must match the BeforePrintExpenseNote delegate signature, or the invocation fails at run
		/// time. Nothing is returned, so add-ons cannot stop the print here.
		/// </summary>
		public void BeforePrintExpenseNote(Transaction originalTransaction, Transaction noteTransaction, decimal expenseNoteAmount, int printType, int templateType, int guests)
		{
			if (OnBeforePrintExpenseNote != null)
			{
				// expenseNoteAmount, printType, templateType and guests are boxed, so a handler
				// that changes them does not affect the caller.
				object[] param = new object[] { originalTransaction, noteTransaction, expenseNoteAmount, printType, templateType, guests };
				InvokeDelegate("OnBeforePrintExpenseNote", OnBeforePrintExpenseNote, param);
			}
		}


		public delegate void NotifyBeforeMultiSplitAddedCustomer(Transaction transaction, DbCustomer customer, CardInfo cardInfo, ref bool processed);

		/// <summary>
		/// Executed before fractionating the items.
		/// </summary>
		/// <param name="errorMsg">The messages collected from the plugins.</param>
		/// <returns>whether the standard operation should proceed.</returns>
		internal Boolean BeforeMultiSplitExecuteFractionate(List<TransItem> itemsToBeFractionated, int numerator, int denominator, out string errorMsg)
		{
			// errorMsg is empty, never null, when no add-on is subscribed.
			Boolean abortOperation = false;
			errorMsg = String.Empty;

			// Numerator and denominator are forwarded as given; no range or zero check happens
			// here.
			if (OnBeforeMultiSplitExecuteFractionate != null)
			{
				var eventArg = new BeforeMultiSplitExecuteFractionateEventArg
				{
					ItemsToBeFractionated = itemsToBeFractionated,
					Numerator = numerator,
					Denominator = denominator
				};

				InvokeDelegate("OnBeforeMultiSplitExecuteFractionate", OnBeforeMultiSplitExecuteFractionate, new object[] { null, eventArg });

				// FullMessage joins every Info, Warning and Error result from all handlers. It may
				// be non-empty even when the operation is not aborted. For example, results "A"
				// and "B" give "A" + Environment.NewLine + "B".
				errorMsg = eventArg.FullMessage;
				abortOperation = eventArg.AbortOperation;
			}

			// true means the standard fractionation should run.
			return !abortOperation;
		}

		public delegate void ApproveArticlePricesEvent(TransArticle ta, DbNewPriceApproval[] oldPrices, bool resumingOldPrice, ref bool processed);

		public delegate void EnterDrawerCountDelegate(DrawerContentsParameters drawerContentsParameters, ref bool abortDrawerCountDisplay);

		public delegate bool BeforeShowChoiceListEvent(ChoiceListParameters p);
		public delegate void BeforeMediaDistributionDownloadEvent(ref bool processed);

		public delegate void LogCustomConfigurationDataEvent(List<QUAVORIX.Utilities.XmlConfigurationLog.ConfigurationLogData> customData);
	}
	
}
namespace QUAVORIX.FrontEnd.BusinessLogic.Plugins.Events
{
	public class AfterCalculateVatAmountsArgs : PluginEventArgs
	{
		public Transaction Transaction { get; set; }

		public List<VatDetail> Details { get; set; }
	}



	public class BeforeChooseCreditCardTerminalArgs : PluginEventArgs
	{
		public TransPayment Payment { get; set; }
		public CreditCardAuthorization Authorization { get; set; }
		public String[] Terminals { get; set; }
	}

	public class BeforeCreateKeyFunctionalityManagerArgs : PluginEventArgs
	{
		public BLogic BL { get; set; }
		public QUAVORIX.Core.DataClasses.DbSystemParameters.CountryCodes Country { get; set; }
		public IKeyFunctionalityManager KeyFunctionalityManager { get; set; }
	}

	public class BeforeCreatePrinterManagerArgs : PluginEventArgs
	{
		public BLogic BL { get; set; }
		public QUAVORIX.Core.DataClasses.DbSystemParameters.CountryCodes Country { get; set; }
		public IPrinterManager01 PrinterManager { get; set; }
	}
	/// <summary>
	/// Plugin event arguments for on Before Load ABC.
	/// </summary>
	public class BeforeLoadAbcArgs : PluginEventArgs
	{
		/// <summary>Gets or Sets the ABC record.</summary>
		public Core.DataClasses.DbAbc Abc { get; set; }

	}

	/// <summary>
	/// Plugin event args for the AfterVoidItem plugin controller.
	/// </summary>
	public class AfterVoidItemArgs : PluginEventArgs
	{
		/// <summary>The Active Data Transaction record.</summary>
		public Transaction Transaction { get; set; }
		/// <summary>The Local Transaction Item.</summary>
		public TransItem Item { get; set; }
	}

	/// <summary>
	/// Plugin event args for the AfterSwapItem plugin controller.
	/// </summary>
	public class AfterSwapItemArgs : PluginEventArgs
	{
		/// <summary>The Original Transaction Item.</summary>
		public TransItem OriginalItem { get; set; }
		/// <summary>The Replacing Transaction Item.</summary>
		public TransItem ReplacingItem { get; set; }
	}

	/// <summary>
	/// Plugin event args for the BeforePrintPhysically plugin controller.
	/// </summary>
	public class BeforePrintPhysicallyArgs : PluginEventArgs
	{
		/// <summary>The active Data Transaction record.</summary>
		public Transaction Transaction { get; set; }
		/// <summary>The print type.</summary>
		public BLogic.PrintTypeEnum PrintType { get; set; }
		/// <summary>Whether the plugin printed the data.</summary>
		public Boolean Printed { get; set; }
		/// <summary>Whether the paper print is prevented.</summary>
		public Boolean PreventPaperPrint { get; set; }
	}

	/// <summary>
	/// Plugin event args for the BeforeMergeTransItem plugin controller.
	/// </summary>
	public class BeforeMergeTransItemEventArg : PluginEventArgs
	{

		/// <summary>Gets or sets the destination item.</summary>
		public TransItem DestTransItem { get; set; }

		/// <summary>Gets or sets the source item.</summary>
		public TransItem SourceTransItem { get; set; }

		/// <summary>Gets or sets a value indicating whether to abort the merge operation.</summary>
		public bool AbortOperation { get; set; }
	}

	/// <summary>
	/// Plugin event args for the BeforeMultiSplitExecuteFractionate plugin controller.
	/// </summary>
	public class BeforeMultiSplitExecuteFractionateEventArg : PluginEventArgs
	{
		/// <summary>Gets or sets the items to fractionate.</summary>
		public List<TransItem> ItemsToBeFractionated { get; set; }

		/// <summary>Gets or sets the argument being passed to this delegate.</summary>
		public int Numerator { get; set; }

		/// <summary>Gets or sets the argument being passed to this delegate.</summary>
		public int Denominator { get; set; }

		/// <summary>Gets or sets a value indicating whether to abort.</summary>
		public bool AbortOperation { get; set; }
	}

	public class BeforeSwapItemArgs : PluginEventArgs
	{
		public TransItem Item { get; set; }
        public IEnumerable<Int32> SwappingSubset { get; set; }
        public Boolean PreventSwap { get; set; }
	}
	public class BeforeVoidItemArgs : PluginEventArgs
	{
		public Transaction Transaction { get; set; }
		public TransItem Item { get; set; }
		public Boolean PreventVoid { get; set; }
	}

    public class AfterDeltaDbDetailedUpdateArgs : PluginEventArgs
    {
        public List<DeltaDbTableChanged> ChangedTableDetails { get; set; }
    }
	/// <summary>
	/// A handler sets Processed when it has persisted Transaction itself. MSPSaveTransaction then
	/// tells the caller to skip the standard save.
	/// </summary>
	public class MSPSaveTransactionArgs : PluginEventArgs
	{
		/// <summary>transaction to apply</summary>
		public Transaction Transaction { get; set; }

		/// <summary>flag to set that the transaction is processed</summary>
		public bool Processed { get; set; }
	}

	public class BeforeChooseCreditCardIssuerArgs : PluginEventArgs
	{
		public BusinessLogic.Transactions.Payments.PaymentInputContext InputContext { get; set; }
		public decimal Amount { get; set; }
		public bool ForceShow { get; set; }
		public CreditCardAuthorization ManualAuthorization { get; set; }
		public bool AuthorizationProcessed { get; set; }
	}

	public class BeforeAddArticleArgs : PluginEventArgs
	{
		public DbArticle Article { get; set; }
		public TransItem.EnterMode EnterMode { get; set; }
		public BarcodeInfo BarcodeInfo { get; set; }
		public Transaction Transaction { get; set; }
		public bool DiscardArticle { get; set; }
	}

	public class BeforeAddDigitalPaymentArgs : PluginEventArgs
	{
		public Transaction Transaction { get; set; }
		public DbDigitalPayment Digital { get; set; }
		public bool DiscardDigital { get; set; }
	}
	public class BeforeGetArticleWeightArgs  : PluginEventArgs
	{
		public TransArticle Article { get; set; }
		public KeypadResult KeypadResult { get; set; }
		public Boolean WeightSet { get; set; }
		public Boolean AbortOperation { get; set; }
	}

    /// <summary>
    /// Data that can get changed in a GetCheckPeriod event
    /// </summary>
    public class CheckPeriodMutableData : ScalingPeriodMutableData
    {
        /// <summary>
        /// Adds nothing to the base type; it exists so the check-period delegate has its own
        /// argument type.
        /// </summary>
        public CheckPeriodMutableData(int passagesDone, decimal amountUsed) : base(passagesDone, amountUsed) { }
    }

    public class DecodeBarcodeArgs : PluginEventArgs
    {
        public BarcodeInfo BarcodeInfo { get; set; }

        /// <summary>
        /// Gets or sets a boolean value indicating whether the plugin processed this barcode or not.
        /// </summary>
        public bool Processed { get; set; }

        /// <summary>
        /// Gets or sets the decoded barcode value.
        /// </summary>
        public QUAVORIX.FrontEnd.BusinessLogic.Managers.BarcodeManager.Results.DecodedBarcodeBase DecodedBarcode { get; set; }
    }
	/// <summary>
	/// Base for all add-on event data. Handlers append user-facing messages here instead of
	/// throwing.
	/// </summary>
	public class PluginEventArgs : System.EventArgs
	{
		public PluginEventArgs()
		{
			// Results is created here and has no setter, so it is never null. An argument with no
			// messages yields an empty Messages and an empty FullMessage.
			this.Results = new List<KeyValuePair<BusinessLogic.Result.MessageTypes, string>>();
		}

		/// <summary>
		/// Appends an information result item to the result list.
		/// </summary>
		/// <param name="message">Message</param>
		public void AddInfoResult(string message)
		{
			this.Results.Add(new KeyValuePair<BusinessLogic.Result.MessageTypes, string>(BusinessLogic.Result.MessageTypes.Info, message));
		}

		/// <summary>
		/// Appends a warning result item to the result list.
		/// </summary>
		/// <param name="message">Message.</param>
		public void AddWarningResult(string message)
		{
			this.Results.Add(new KeyValuePair<BusinessLogic.Result.MessageTypes, string>(BusinessLogic.Result.MessageTypes.Warning, message));
		}

		/// <summary>
		/// Appends an error result item to the result list.
		/// </summary>
		/// <param name="message">Message.</param>
		public void AddErrorResult(string message)
		{
			this.Results.Add(new KeyValuePair<BusinessLogic.Result.MessageTypes, string>(BusinessLogic.Result.MessageTypes.Error, message));
		}

		/// <summary>
		/// List of results to display to the user.
		/// </summary>
		public List<KeyValuePair<BusinessLogic.Result.MessageTypes, string>> Results { get; }

		/// <summary>
		/// Get the message values from the result list.
		/// </summary>
		public IEnumerable<string> Messages => this.Results.Select(i => i.Value);

		/// <summary>
		/// Get the completed message string.
		/// </summary>
		public string FullMessage => string.Join(Environment.NewLine, this.Messages);
	}

	public class PluginRemovedArgs : PluginEventArgs
	{
		public IPlugin Plugin { get; set; }
	}

    /// <summary>
    /// Data that can get changed in a GetScalingPeriod event
    /// or that is linked to the scaling period.
    /// The new value is used for the next scaling/decimation
    /// within the subsidy.
    /// </summary>
    public class ScalingPeriodMutableData : PluginEventArgs
    {
        public int PassagesDone;
        public decimal AmountUsed;
        public ScalingPeriodMutableData(int passagesDone, decimal amountUsed)
        {
            this.PassagesDone = passagesDone;
            this.AmountUsed = amountUsed;
        }
        public override string ToString()
        {
            return string.Format("Passages done: {0}, Amount used: {1}", this.PassagesDone, this.AmountUsed);
        }
    }

    /// <summary>
    /// Data that are referenced in the GetScalingPeriod event
    /// </summary>
    public class ScalingPeriodReferenceData
    {
        public DbSubsidy Subsidy;
        public DbCustomer Customer;
        public ScalingPeriodReferenceData(DbSubsidy subsidy, DbCustomer customer)
        {
            // Handlers get the objects returned by Clone, not the caller's instances. A null
            // subsidy or customer throws NullReferenceException here.
            this.Subsidy = (DbSubsidy)subsidy.Clone();
            this.Customer = (DbCustomer)customer.Clone();
        }
        public override string ToString()
        {
            return "subsidy = " + this.Subsidy.CodeDescription + ", card = " + this.Customer.CardNum;
        }
    }
    public class SerializeToDbBaseSignatureArgs : PluginEventArgs
	{
		public Transaction Transaction { get; set; }
		public XmlStringWriter Writer { get; set; }
	}

	public class ValidateArticleArgs : PluginEventArgs
	{
		public DbArticle Article { get; set; }
		public Boolean DiscardArticle { get; set; }
		public DbPrice[] Prices { get; set; }
	}

}
namespace QUAVORIX.FrontEnd.BusinessLogic.Operators
{
	/// <summary>
	/// CurrentOperatorId and the stored DbOperator are set independently and are not kept in sync
	/// with each other.
	/// </summary>
	public class CurrentOperatorService : ICurrentOperatorService
	{
		private DbOperator _currentOperator;

		public int CurrentOperatorId { get; set; }

		/// <summary>
		/// The repository argument is not used. The result is whatever SetCurrentOperator last
		/// stored, or null before any call.
		/// </summary>
		public DbOperator GetCurrentOperator(IOperatorsRepository operatorsRepository)
		{
			return _currentOperator;
		}

		public void SetCurrentOperator(DbOperator dbOperator)
		{
			_currentOperator = dbOperator;
		}
	}
}
namespace QUAVORIX.FrontEnd.BusinessLogic.Barcodes
{
	public class BarcodesService : IBarcodeService
	{
		private readonly IBarcodeLogic _logic;

		public BarcodesService(IBarcodeLogic logic)
		{
			_logic = logic;
		}
		/// <summary>
		/// Every barcode decoded through this service is flagged as manual input, so the barcode
		/// logic treats it as typed in rather than scanned.
		/// </summary>
		public DecodedBarcodeBase DecodeBarcode(string barcode)
		{
			var info = new BarcodeInfo(barcode);
			info.ManualInput = true;
			return _logic.DecodeBarcode(info);
		}
	}
}
