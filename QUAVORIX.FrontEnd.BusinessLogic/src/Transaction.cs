/*
 * This part of the transaction holds its numbering, signature, fiscal, VAT, pricing and promotion
 * state. It implements IItem and ITransaction explicitly, and each interface member forwards to a
 * class member after casting the untyped source argument to BLogic and items to the concrete
 * TransItem types. It also holds the AddArticle overloads, which all converge on
 * InternalAddArticle. An article is first found by code, ID or barcode, then its prices are
 * fetched through IPriceRepository, and finally the article is inserted. Public overloads hand the
 * resulting IResult to ResultManager.Manage, while the internal Manual* methods return the IResult
 * itself to their caller.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using QUAVORIX.Core.DataClasses;
using QUAVORIX.FrontEnd.BusinessLogic.Adapters.Repositories;
using QUAVORIX.FrontEnd.BusinessLogic.Result;
using QUAVORIX.FrontEnd.BusinessLogic.Transactions;
using QUAVORIX.FrontEnd.Devices.SharedInterfaces;
using QUAVORIX.Promotion.Interop;
using QUAVORIX.Serialization.XMLs;
using QUAVORIX.SharedData;
using QUAVORIX.Translation;

namespace QUAVORIX.FrontEnd.BusinessLogic
{
    [FieldNameConversionMapping("currentCustomerAge", "CurrentCustomerAge")]
	[FieldNameConversionMapping("TransDate", "transDate")]
	[FieldNameConversionMapping("itemAndTransactionPricelevelsNotCompliant", "itemAndTransactionPricelevelsNotCompliant")]
	[FieldNameConversionMapping("LinesNumber", null)]
	[FieldNameConversionMapping("PrintCount", null)]
	public partial class Transaction : TransItem, ITransaction, IItem
	{
		/// <summary>
		/// Nullable, so a transaction with no assigned document number can be told apart from one
		/// whose number is zero.
		/// </summary>
		private int? _NF525DocumentNumber = null;
		public int TransNum;
		/// <summary>
		/// NonSerialized marks this flag as runtime-only state that serializers honoring the
		/// attribute leave out of the persisted transaction; the other fields carrying the
		/// attribute follow the same rule.
		/// </summary>
		[NonSerialized]
		internal bool transNumReservedDuringClosing;
		[NonSerialized]
		public bool IsSupplementSuspensionInProgress;
		/// <summary>
		/// Still a public, assignable field, but every use of it is flagged by the Obsolete
		/// attribute.
		/// </summary>
		[Obsolete]
		public int SplitNum;
		public string OriginalTransactionGUID;
		public string Signature;
		internal string PreviousSignature;
		public int SignatureTransNum;
		internal string TransSignedString;
		public List<PrePrintData> PrePrintSignatures;
		public List<RePrintData> RePrintSignatures;
		public List<ExpNoteData> ExpNoteSignatures;
		public bool DietaryFiltersSetManually;
		internal string TotalSignature;
		internal string PreviousTotalSignature;
		internal string TotalSignedString;
		public DbPayment.PrintoutType ManualPrintoutSelected;
		internal int? FiscalUnitReceiptNum;
		[NonSerialized]
		internal string FiscalUnitManufactoringCode;
		[NonSerialized]
		internal string FiscalUnitSignatureCode;
		[NonSerialized]
		internal string FiscalUnitMerchantCode;
		[Obsolete]
		public int DestinationSplitNum;
		/// <summary>
		/// One counter per PrintDocType, so each kind of printed document keeps its own count.
		/// </summary>
		private Dictionary<PrintDocType, int> _printCounters;
		public DateTime LastPreprintDate;
		public int LastPreprintOperatorID;
		public bool DishToBeServed;
		public bool IsDrinkDispenserTransaction;
		public int FiscalBillNum;
		public string FiscalReturnID;
		internal bool ValueOfAutoAssignFiscalReturnID;
		/// <summary>
		/// Private constants tied by name to FiscalReturnID: a "#" separator and a component count
		/// of 4.
		/// </summary>
		private const string fiscalReturnSeparator = "#";
		private const int fiscalReturnNumComponents = 4;
		public int ReceiptNum;
		public int InvoiceNum;
		/// <summary>
		/// Backing value that starts at 0, which is the default before any fiscal closing number is
		/// stored.
		/// </summary>
		private int valueOfFiscalClosingNum = 0;
		/// <summary>
		/// Three states: null means the direct-invoice flag has not been set yet, while true and
		/// false are explicit values.
		/// </summary>
		private bool? valueOfInvoiceIsDirect = null;
		/// <summary>
		/// Public constant holding the field name "fiscal_invoice_is_direct", associated by name
		/// with the direct-invoice flag above.
		/// </summary>
		public const string FldNameInvoiceIsDirect = "fiscal_invoice_is_direct";
		public DateTime ReceiptDate;
		public DateTime InvoiceDate;
		private DateTime transDate;
		private bool closed = false;
		public DateTime BookkeepingDate;
		private int resumedTransactionTillId;
		public int CashierID;
		public int DeleteCashierID;
		public int SupervisorID;
		public DateTime TransDeleteTimestamp;
		public TransactionResumeData.DeleteTypes DeleteType;
		public List<int> SuggestedPromotions;
		[NonSerialized]
		public bool ArticlesAddedByPromotions;
		public bool Training;
		[NonSerialized]
		public bool MergeInProgress;
		public int CurrentCustomerAge;
		public int MaxCheckAgeResult;
		[NonSerialized]
		private DateTime currentCustomerBirthDate;
		[NonSerialized]
		public string SuspendedCardNum;
		[NonSerialized]
		public int SuspendedCardShopID;
		[NonSerialized]
		public DbUOMUnit NextArticleUOM;
		[NonSerialized]
		private bool negativeQuantity = false;
		[NonSerialized]
		public bool PersistentNegativeQuantity;
		[NonSerialized]
		public TransTable OriginTable;
		[NonSerialized]
		public TransTable DestinationTable;
		public int TableOperatorID;
		[NonSerialized]
		public bool GuestNumSetToDefault;
		[NonSerialized]
		public DbProductionCenter ProductionCenter;
		/// <summary>
		/// Starts as an empty DbCourse rather than null, so code reading the current course gets an
		/// object on a new transaction.
		/// </summary>
		[NonSerialized]
		private DbCourse currentCourse = new DbCourse();
		public bool DinamicCourseEnabled;
		public StornoDetail StornoDetails;
		public Transaction AdditionalTransaction;
		[NonSerialized]
		public Transaction.MovePartiallyResult MovePartiallyTransaction;
		public string GUID;
		public string SoftwareVersion;
		public string FiscalInfoPacked;
		[NonSerialized]
		private bool calculateAllPromotions = false;
		private bool inhibitAllPromotions = false;
		private bool inhibitCoverCharge = false;
		private ArticleCausalData articleCausal;
		private int forceVATIndex;
		private int newArticlesForcedVATIndex;
		private int forceVATID;
		private int recalcOriginalVATIndex;
		private int newArticlesForcedVATID;
		private int newArticlesRecalcOriginalVATIndex;
		public string TaxExemptCode;
		private DbPricelevel pricelevel;
		/// <summary>
		/// The running total starts at zero, whereas taxTotal starts as null and so stays
		/// distinguishable from a computed tax total of zero.
		/// </summary>
		private decimal total = 0;
		private decimal? taxTotal = null;
		/// <summary>
		/// Unlike taxTotal, this starts as 0m and not null, even though its type allows null.
		/// </summary>
		private decimal? taxTotalSubsidies = 0m;
		private decimal totalExpenses = 0;
		/// <summary>
		/// Stays null until tax details are assigned; readers must handle the null list.
		/// </summary>
		public List<TaxDetail> TransactionTaxes = null;
		private decimal nonFoodAmount = 0m;
		private decimal notPrintedTotal = 0;
		[NonSerialized]
		public TransItem LastArticleEntered;
		public decimal ProgressiveAmount;
		private int vatIndex;
		public bool CannotCancel;
		/// <summary>
		/// Kept next to VatDetails, which the Obsolete message names as its replacement.
		/// </summary>
		[Obsolete("Obsolete from version 4.5.18, use VatDetails instead.")]
		public List<VatDetail> PrintVatDetail;
		public List<VatDetail> VatDetails;
		[NonSerialized]
		[Obsolete("Obsolete from version 4.5.18, use VatDetails instead.")]
		public List<VatDetail> StornoVatDetail;
		[NonSerialized]
		internal bool processArticlePopupLayersInProgress = false;
		/// <summary>
		/// Wildcard patterns for transaction files, one for normal and one for training
		/// transactions. The two Number variants take a number through the {0} placeholder:
		/// formatting TransactionFileNumberPattern with 42 gives "*Trn*#42*.xml".
		/// </summary>
		public const string TransactionFilePattern = "*Trn*#*.xml";
		public const string TrainingTransactionFilePattern = "*Training*#*.xml";
		public const string TransactionFileNumberPattern = "*Trn*#{0}*.xml";
		public const string TrainingTransactionFileNumberPattern = "*Training*#{0}*.xml";
		[NonSerialized]
		public string PrintJob;
		public string PrintImage;
		/// <summary>
		/// Explicit interface implementations start here; they are reachable only through an IItem
		/// or ITransaction reference and simply forward to the class members of the same meaning.
		/// </summary>
		long IItem.ID
		{
			get
			{
				return ID;
			}
		}
		/// <summary>
		/// The object source must be a BLogic; the direct cast throws InvalidCastException for any
		/// other type, and this holds for every forwarding member below that takes a source.
		/// </summary>
		string IItem.GetDescription(object source)
		{
			return GetDescription((BLogic)source);
		}
		int IItem.ItemType
		{
			get
			{
				return (int)ItemType;
			}
		}
		/// <summary>
		/// Converts between int and EnterMode. The setter casts any int without a range check, so
		/// an undefined value is stored as is.
		/// </summary>
		int IItem.Entered
		{
			get
			{
				return (int)Entered;
			}
			set
			{
				Entered = (EnterMode)value;
			}
		}
		int IItem.Positioning
		{
			get
			{
				return (int)Positioning;
			}
		}
		/// <summary>
		/// The setter accepts only a TransItem; any other IItem implementation makes the cast
		/// throw.
		/// </summary>
		IItem IItem.Owner
		{
			get
			{
				return Owner;
			}
			set
			{
				Owner = (TransItem)value;
			}
		}
		string IItem.SeatNumber
		{
			get
			{
				return SeatNumber;
			}
			set
			{
				SeatNumber = value;
			}
		}
		ITransaction IItem.OwnerTransaction
		{
			get
			{
				return OwnerTransaction;
			}
		}
		int IItem.SubItemsCount
		{
			get
			{
				return SubItemsCount;
			}
		}
		string IItem.GetQuantityDescription(object source)
		{
			return GetQuantityDescription((BLogic)source);
		}
		DateTime ITransaction.BookkeepingDate
		{
			get
			{
				return BookkeepingDate;
			}
		}
		ICustomer ITransaction.Customer
		{
			get
			{
				return Customer;
			}
		}
		int ITransaction.GuestsNum
		{
			get
			{
				return GuestsNum;
			}
		}
		ITable ITransaction.Table
		{
			get
			{
				return Table;
			}
		}
		int ITransaction.RecalcOriginalVATIndex
		{
			get
			{
				return RecalcOriginalVATIndex;
			}
		}
		decimal ITransaction.Total
		{
			get
			{
				return Total;
			}
		}
		DbUOMUnit ITransaction.NextArticleUOM
		{
			get
			{
				return NextArticleUOM;
			}
			set
			{
				NextArticleUOM = value;
			}
		}
		ISubsidy ITransaction.Subsidy
		{
			get
			{
				return Subsidy;
			}
		}
		bool ITransaction.InhibitAllPromotions
		{
			get
			{
				return InhibitAllPromotions;
			}
		}
		List<int> ITransaction.SuggestedPromotions
		{
			get
			{
				return SuggestedPromotions;
			}
			set
			{
				SuggestedPromotions = value;
			}
		}
		bool ITransaction.IsStornoTransaction
		{
			get
			{
				return IsStornoTransaction;
			}
		}
		bool ITransaction.ArticlesAddedByPromotions
		{
			get
			{
				return ArticlesAddedByPromotions;
			}
			set
			{
				ArticlesAddedByPromotions = value;
			}
		}
		bool ITransaction.CalculateAllPromotions
		{
			get
			{
				return CalculateAllPromotions;
			}
		}
		void ITransaction.SetCalculateAllPromotions(object source, bool value)
		{
			SetCalculateAllPromotions((BLogic)source, value);
		}
		/// <summary>
		/// Gets the items through GetTransactionItems&lt;TransItem&gt;(true, null). The select is
		/// an identity projection, and every call builds a new list of IItem.
		/// </summary>
		List<IItem> IItem.GetItems()
		{
			return (from t in this.GetTransactionItems<TransItem>(true, null)
				select t).Cast<IItem>().ToList();
		}
		/// <summary>
		/// Filters items by TransArticle type, honoring the recursive flag, then casts each one to
		/// IArticle; the other typed getters below follow the same pattern with their own item
		/// type.
		/// </summary>
		List<IArticle> IItem.GetArticles(bool recursive)
		{
			return GetItems(TransItem.ItemTypes.TransArticle, recursive).Cast<IArticle>().ToList();
		}
		List<IArticleComment> IItem.GetArticleComments(bool recursive)
		{
			return GetItems(TransItem.ItemTypes.TransArticleComment, recursive).Cast<IArticleComment>().ToList();
		}
		List<IPromotion> IItem.GetPromotions(bool recursive)
		{
			return GetItems(TransItem.ItemTypes.TransPromotion, recursive).Cast<IPromotion>().ToList();
		}
		List<IMenu> IItem.GetMenus(bool recursive)
		{
			return GetItems(TransItem.ItemTypes.TransMenu, recursive).Cast<IMenu>().ToList();
		}
		List<IMenuItem> IItem.GetMenuItems(bool recursive)
		{
			return GetItems(TransItem.ItemTypes.TransMenuItem, recursive).Cast<IMenuItem>().ToList();
		}
		/// <summary>
		/// The item must be a TransItem for the cast; the index comes from the class's IndexOf.
		/// </summary>
		int IItem.GetIndexOf(IItem item)
		{
			return IndexOf((TransItem)item);
		}
		bool IItem.DeleteItem(object source, IItem item, bool insertInDeletedItems)
		{
			return DeleteItem((BLogic)source, (TransItem)item, insertInDeletedItems);
		}
		bool IItem.DeleteItemAt(object source, int index, bool insertInDeletedItems)
		{
			return DeleteItemAt((BLogic)source, index, insertInDeletedItems);
		}
		void IItem.RemoveItem(IItem item)
		{
			RemoveItem((TransItem)item);
		}
		void IItem.InsertItem(object source, int index, IItem item)
		{
			InsertItem((BLogic)source, index, (TransItem)item);
		}
		IItem IItem.GetItemAt(int index)
		{
			return this[index];
		}
		/// <summary>
		/// Uses "as", so the result is null rather than an exception when the item found by id is
		/// not an IDiscount.
		/// </summary>
		IDiscount IItem.GetDiscount(long id)
		{
			return GetItem(id) as IDiscount;
		}
		void IItem.AddItem(object source, IItem item)
		{
			AddItem((BLogic)source, (TransItem)item);
		}
		IItem IItem.GetACopy(object source, bool getSubItems)
		{
			return GetACopy((BLogic)source, getSubItems);
		}
		IItem IItem.GetACopy(object source, bool getSubItems, bool overwriteIDs, bool copyDependantItems)
		{
			return GetACopy((BLogic)source, getSubItems, overwriteIDs, copyDependantItems);
		}
		void IItem.AddItemNoCheck(object source, IItem item)
		{
			AddItemNoCheck((BLogic)source, (TransItem)item);
		}
		bool ITransaction.GetIsDayTimeValid(object source, DbDayTimeValidity[] periods)
		{
			return IsDayTimeValid((BLogic)source, periods);
		}
		IDiscount ITransaction.CreateTransDiscount(object source, DbDiscount data, DiscountedItem[] articles, bool fromPromotions, decimal? manualDiscount, DbDiscountValue[] overriddenDiscountValues)
		{
			return CreateTransDiscount((BLogic)source, data, articles, fromPromotions, manualDiscount, overriddenDiscountValues);
		}
		/// <summary>
		/// The interface passes an IArticle, which is cast to TransArticle so that the article
		/// overload of CheckUnitPriceInitialization is chosen; the menu variant below does the same
		/// with TransMenu.
		/// </summary>
		bool ITransaction.CheckUnitPriceInitialization(object source, IArticle transArticle, decimal manualPrice, bool interactive, bool canSetMissingPrices)
		{
			TransArticle article = (TransArticle)transArticle;
			return CheckUnitPriceInitialization((BLogic)source, article, manualPrice, interactive, canSetMissingPrices);
		}
		bool ITransaction.CheckUnitPriceInitialization(object source, IMenu transMenu, decimal manualPrice, bool interactive, bool canSetMissingPrices)
		{
			return CheckUnitPriceInitialization((BLogic)source, (TransMenu)transMenu, manualPrice, interactive, canSetMissingPrices);
		}
		void ITransaction.DeconstructMenu(object source, IMenu menu, QUAVORIX.Core.DataClasses.DbMenu.DeconstructionContext context)
		{
			DeconstructMenu((BLogic)source, (TransMenu)menu, context);
		}
		bool ITransaction.PropagatePricelevel(object source, IMenu menu)
		{
			return PropagatePricelevel((BLogic)source, (TransMenu)menu);
		}
		decimal ITransaction.CalculateTransTotal(object source)
		{
			return CalculateTransTotal((BLogic)source);
		}

        /// <summary>
        /// Public to read, but only code in this assembly can replace the input context.
        /// </summary>
        public TransactionInputContext InputContext { get; internal set; }

        /// <summary>
        /// Shortest overload: no forced owner, so the article becomes owned through the default
        /// path.
        /// </summary>
        public TransArticle AddArticle(BLogic bl, string code, BarcodeInfo info, EnterMode enterMode)
		{
			return AddArticle(bl, null, code, info, enterMode);
		}

		/// <summary>
		/// Looks the article up by code at the transaction's price level, passing null when
		/// Pricelevel is null. The not-found message is translated before the lookup, so it is
		/// built even when the article exists.
		/// </summary>
		public TransArticle AddArticle(BLogic bl, TransItem forcedOwner, string code, BarcodeInfo info, EnterMode enterMode)
		{
			DbArticle article = bl.SelectArticleByCode(code, Pricelevel?.ID, true);
			return AddArticle(bl, forcedOwner, article, info, enterMode, Trl.T("Article {0} not found!", code));
		}

		/// <summary>
		/// Same path as the code lookup, but the article is found by database ID and the message
		/// names the id.
		/// </summary>
		public TransArticle AddArticle(BLogic bl, TransItem forcedOwner, int id, BarcodeInfo info, EnterMode enterMode)
		{
			return AddArticle(bl, forcedOwner, bl.DB.GetArticleByID(id), info, enterMode, Trl.T("Article id={0} not found!", id));
		}

		public TransArticle AddArticle(BLogic bl, DbArticle article, DbPrice[] prices, BarcodeInfo info, EnterMode enterMode)
		{
			return AddArticle(bl, null, article, prices, info, enterMode);
		}

		/// <summary>
		/// Always runs interactively; the next overload lets the caller choose.
		/// </summary>
		public TransArticle AddArticle(BLogic bl, TransItem forcedOwner, DbArticle article, DbPrice[] prices, BarcodeInfo info, EnterMode enterMode)
		{
			return AddArticle(bl, forcedOwner, article, prices, info, enterMode, true);
		}

		/// <summary>
		/// The supplied prices are used as given, without the price lookup done by the price-less
		/// path. Whatever ResultManager.Manage does with a failure, this returns the ResultObject
		/// of the result it hands back.
		/// </summary>
		public TransArticle AddArticle(BLogic bl, TransItem forcedOwner, DbArticle article, DbPrice[] prices, BarcodeInfo info, EnterMode enterMode, bool interactive)
		{
			IResult<TransArticle> result = InternalAddArticle(bl, forcedOwner, article, prices, info, enterMode, interactive);
			return bl.Services.ResultManager.Manage(result).ResultObject;
		}

		/// <summary>
		/// A null article only shows errNotFoundMsg and returns null, before any price lookup or
		/// insertion takes place.
		/// </summary>
		public TransArticle AddArticle(BLogic bl, TransItem forcedOwner, DbArticle article, BarcodeInfo info, EnterMode enterMode, string errNotFoundMsg)
		{
			if (article == null)
			{
				bl.MsgError(errNotFoundMsg);
				return null;
			}
			IResult<TransArticle> result = InternalAddArticle(bl, forcedOwner, article, info, enterMode);
			return bl.Services.ResultManager.Manage(result).ResultObject;
		}

		/// <summary>
		/// No BarcodeInfo is passed and the mode is always Manually. On a failed lookup the error
		/// is re-typed with CopyAs and a null result object, and nothing is added.
		/// </summary>
		internal IResult<TransArticle> AddArticleManualViaCode(BLogic bl, string articleCode, string visibilityCode)
		{
			IResult<DbArticle> result = GetArticle(bl, articleCode, visibilityCode);
			if (!result.IsSuccessful)
				return result.CopyAs<TransArticle>(null);

			return InternalAddArticle(bl, null, result.ResultObject, null, EnterMode.Manually);
		}

		/// <summary>
		/// The barcode is first turned into an article code. A null or empty code ends the call
		/// with an error result, before any visibility check.
		/// </summary>
		internal IResult<TransArticle> AddArticleManualViaBarcode(BLogic bl, string articleBarcode, string visibilityCode)
		{
			string articleCode = ((IArticleRepository)bl.DB).GetCodeByBarcode(articleBarcode);
			if (string.IsNullOrEmpty(articleCode))
			{
				return new ErrorResult<TransArticle>(Trl.T("No article found with barcode '{0}'", articleBarcode));
			}
			// ManualInput is set to true so the added article records that its barcode was keyed
			// in rather than scanned.
			var info = new BarcodeInfo(articleBarcode) { ManualInput = true };
			IResult<DbArticle> result = GetArticle(bl, articleCode, visibilityCode);
			if (!result.IsSuccessful)
				return result.CopyAs<TransArticle>(null);

			return InternalAddArticle(bl, null, result.ResultObject, info, EnterMode.Manually);
		}

		/// <summary>
		/// Resolves an optional visibility code to an ID, then looks up the article by code within
		/// that visibility. A visId of 0 means no visibility filter: an empty visibilityCode leads
		/// to GetByCode(code, 0).
		/// </summary>
		private IResult<DbArticle> GetArticle(BLogic bl, string articleCode, string visibilityCode)
		{
			var visId = 0;

			if (!string.IsNullOrEmpty(visibilityCode))
			{
				visId = ((IVisibilityRepository)bl.DB).ResolveId(visibilityCode);
				// ResolveId returning 0 is treated as "not found", so 0 can never be used as a
				// real visibility ID here.
				if (visId == 0)
				{
					return new ErrorResult<DbArticle>(Trl.T("Visibility criteria with code '{0}' not found", visibilityCode));
				}
			}

			DbArticle article = ((IArticleRepository)bl.DB).GetByCode(articleCode, visId);
			if (article == null)
			{
				return new ErrorResult<DbArticle>(Trl.T("Article with code '{0}' not found", articleCode));
			}
			return new SuccessResult<DbArticle>(article);
		}

		/// <summary>
		/// The price-less path: prices are fetched for the article and the add then always runs
		/// interactively.
		/// </summary>
		private IResult<TransArticle> InternalAddArticle(BLogic bl, TransItem forcedOwner, DbArticle article, BarcodeInfo info, EnterMode enterMode)
		{
			// Prices are resolved in the context of the forced owner if one was given, otherwise
			// this transaction; the transaction itself is always passed as the second context.
			DbPrice[] prices = ((IPriceRepository)bl.DB).GetPricesByArticleId(article, forcedOwner ?? this, this);
			return InternalAddArticle(bl, forcedOwner, article, prices, info, enterMode, true);
		}

    }

}
