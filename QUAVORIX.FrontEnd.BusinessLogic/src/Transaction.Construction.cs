/*
 * Builds, copies, restores and queries a point-of-sale transaction made of ordered sub-items such
 * as articles, menus, payments and taxes. The constructors give each transaction a fresh GUID and
 * starting state, InitMembersOf clones selected collections into a copy, and AfterDeserialization
 * rebinds a restored transaction and its nested items to the business logic. Several queries walk
 * sub-items backwards from the end and stop at the first item positioned below Top, so they only
 * see the trailing block of such items. Other helpers count articles, decide whether the
 * transaction may be cancelled, pick an owner article for additions and add manual taxes.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using QUAVORIX.Core.Debug;
using QUAVORIX.Core.DataClasses;
using QUAVORIX.FrontEnd.SharedClasses;
using QUAVORIX.FrontEnd.Server;
using QUAVORIX.FrontEnd.Devices.SharedInterfaces;
using QUAVORIX.FrontEnd.UserInterface.Interfaces;
using DbPayment = QUAVORIX.Core.DataClasses.DbPayment;
using QUAVORIX.Utilities;
using QUAVORIX.FrontEnd.BusinessLogic.Extensions;
using QUAVORIX.Promotion.Interop;
using QUAVORIX.Translation;

namespace QUAVORIX.FrontEnd.BusinessLogic
{
    public partial class Transaction : TransItem, ITransaction
    {
        public Dictionary<int, KeyValuePair<DbCustomAttribute, bool>> DietaryAttributesToFilter = new Dictionary<int, KeyValuePair<DbCustomAttribute, bool>>();
        public List<TransactionResumeData> ResumeInformation = new List<TransactionResumeData>();
        /// <summary>
        /// The key, quantity, tare, macro and price buffers hold in-progress input, and
        /// [NonSerialized] keeps them out of the serialized transaction.
        /// </summary>
        [NonSerialized]
        private string _keyBuffer = "";
        [NonSerialized]
        private decimal _quantityBuffer = decimal.MaxValue;
        [NonSerialized]
        public decimal TareBuffer = decimal.MaxValue;
        [NonSerialized]
        internal decimal MacroQuantity = 1;
        private int guestsNum = -1;
        private decimal originalGuestNum = decimal.MinValue;
        public List<ProductionCenterOrder> ProductionCenterOrders = new List<ProductionCenterOrder>();
        public List<ProductionCenterOrder> NotifiedProductionCenterOrders = new List<ProductionCenterOrder>();

        private string currentSeatNumber = "";
        public string Comment = "";
        private string fiscalVATCode = "";
        protected EnterMode paymentRoundingItemEnterMode = EnterMode.PaymentDifference;
        protected ItemPositioning paymentRoundingItemPositioning = ItemPositioning.BottomBottom;
        [NonSerialized]
        private string itemAndTransactionPricelevelsNotCompliant = Trl.T("Cannot sell articles with forced pricelevel '{0}'\nin transactions having pricelevel '{1}',\nsince taxation models are not compliant;\nPlease change pricelevel");
        [NonSerialized]
        internal decimal PriceBuffer = decimal.MaxValue;
        public SignatureData SignatureDataInvoice = new SignatureData();

        public Transaction()
        {
            // Every transaction gets a new GUID here, including those built through the other
            // constructor, which chains to this one first.
            ItemType = ItemTypes.Transaction;
            LastPreprintDate = DateTime.MinValue;
            CreateGUID();
        }

        public Transaction(int itemID, int tillID, DbOperator dbOperator, int creationTillID, BLogic bl) : this()
        {
            // The business logic is stored only after Init has run, and the default pricelevel is
            // applied only when the till does not force one.
            Init(itemID, tillID, dbOperator, creationTillID);
            BL = bl;
            Training = bl.Training;
            vatIndex = 1;
            CurrentCustomerAge = 0;
            MaxCheckAgeResult = 1000;
            if (!bl.DB.Till.ForcePricelevel)
            {
                SetPricelevel(bl, bl.DB.DefaultPricelevel);
            }
            SoftwareVersion = Util.GetAssemblyCompleteVersion(Assembly.GetExecutingAssembly(), 4);
        }

        protected override void InitMembersOf(BLogic bl, object destination, bool getSubItems, bool overwriteIDs, bool copyDependantItems)
        {
            // The body runs only when the destination really is a Transaction; otherwise nothing
            // is copied.
            Transaction dest = destination as Transaction;
            Trace.Assert(dest != null, "Destination must be a valid Transaction object");
            if (dest != null)
            {
                // The copy starts with no last-entered article, and the causal, resume entries and
                // VAT details are cloned element by element so the copy does not share them with
                // the source.
                dest.LastArticleEntered = null;
                if (articleCausal != null)
                {
                    dest.articleCausal = articleCausal.GetACopy();
                }
                else
                {
                    dest.articleCausal = null;
                }
                dest.ResumeInformation = new List<TransactionResumeData>();
                foreach (TransactionResumeData rd in ResumeInformation)
                {
                    dest.ResumeInformation.Add(rd.Clone());
                }
                // When the source has no VAT details, the destination's list is left as it was
                // rather than cleared.
                if (VatDetails != null)
                {
                    dest.VatDetails = new List<VatDetail>();
                    foreach (VatDetail vd in VatDetails)
                    {
                        dest.VatDetails.Add(vd.Clone());
                    }
                }
            }
        }

        public void CreateGUID()
        {
            // Format "N" yields 32 hexadecimal digits without hyphens, which are then upper-cased.
            GUID = Guid.NewGuid().ToString("N").ToUpper();
        }

        public int VatIndex
        {
            get { return vatIndex; }
        }

        public decimal AmountPaidInclude(DbPayment.PaymentType includeOnlyPaymentType, bool? NonFoodVoucher = null)
        {
            decimal a = 0; //paid amount global currency
            // Scans from the last sub-item backwards and stops at the first one positioned below
            // Top, so earlier payments are never counted.
            for (int i = SubItemsCount - 1; i >= 0; i--)
            {
                TransItem ti = this[i];
                if (ti.Positioning < TransItem.ItemPositioning.Top)
                {
                    break;
                }
                if (ti.ItemType == TransItem.ItemTypes.TransPayment)
                {
                    TransPayment p = (TransPayment)ti;
                    if (p.Data.Type == includeOnlyPaymentType)
                    {
                        bool isIncluded = true;
                        // For vouchers, a null NonFoodVoucher includes all of them; otherwise only
                        // vouchers whose PayNonFoodArticles matches. Example: a non-food voucher
                        // of 5 and a food voucher of 3 give 5 for true, 3 for false and 8 for
                        // null.
                        if (p.Data.Type == DbPayment.PaymentType.Voucher)
                        {
                            if(NonFoodVoucher != null)
                            {
                                isIncluded = p.VoucherData.PayNonFoodArticles == (bool)NonFoodVoucher;
                            }
                        }
                        if (isIncluded)
                        {
                           a += p.Amount;
                        }
                    }
                }
            }
            return a;
        }
        public TransPayment[] GetPayments(BLogic bl, DbPayment.PaymentType? paymentType = null)
        {
            ArrayList l = new ArrayList();

            TransCustomer customer = this.Customer;
            if (customer != null)
            {
                // The customer's payments are added first and unfiltered; the paymentType filter
                // below applies only to the transaction's own trailing payments, which are
                // collected last-to-first.
                l.AddRange(customer.GetItems(TransItem.ItemTypes.TransPayment, true));
            }

            for (int i = SubItemsCount - 1; i >= 0; i--)
            {
                TransItem ti = this[i];
                if (ti.Positioning < TransItem.ItemPositioning.Top)
                {
                    break;
                }
                if (ti.ItemType == TransItem.ItemTypes.TransPayment && ti.ItemType == TransItem.ItemTypes.TransPayment)
                {
                    if (paymentType != null)
                    {
                        TransPayment t = (TransPayment)ti;
                        if (t.Data.Type != paymentType)
                        {
                            continue;
                        }
                    }
                    l.Add(ti);
                }
            }
            if (bl != null && bl.PM != null)
            {
                // The same list is passed on, so GetTransactionPayments can extend it before it
                // becomes the result.
                bl.PM.GetTransactionPayments(this, l);
            }

            // Every element of the list must be a TransPayment, since ArrayList.ToArray with a
            // type throws InvalidCastException otherwise.
            return (TransPayment[])l.ToArray(typeof(TransPayment));
        }

        public bool IsTransCausalMissing()
        {
            bool requireTransCausal = false;
            // Only trailing payments positioned at Top or later are inspected, and the scan stops
            // at the first one that requires a causal.
            for (int i = SubItemsCount - 1; i >= 0; i--)
            {
                TransItem ti = this[i];
                if (ti.Positioning < TransItem.ItemPositioning.Top)
                {
                    break;
                }
                if (ti.ItemType == TransItem.ItemTypes.TransPayment && ((TransPayment)ti).Data.CausalRequired)
                {
                    requireTransCausal = true;
                    break;
                }
            }
            // True only when such a payment exists and no transaction causal has been set yet.
            return requireTransCausal && TransactionCausal == null;
        }

        public override void AfterDeserialization(BLogic bl, bool makeSuspendedCopy)
        {
            // The base class is restored first, then the business logic reference is rebound
            // before any nested item uses it.
            base.AfterDeserialization(bl, makeSuspendedCopy);
            BL = bl;

            // A pricelevel that survived serialization is treated as forced after loading.
            if (pricelevel != null)
            {
                this.IsPricelevelForced = true;
            }
            if (AdditionalTransaction != null)
            {
                AdditionalTransaction.AfterDeserialization(bl, makeSuspendedCopy);
            }
			 
			// When PrintVatDetail is present it replaces VatDetails, so the rebinding loop below
			// works on that list.
			if (PrintVatDetail != null) {
				VatDetails = PrintVatDetail;
			}
            
            if (VatDetails != null)
            {
                foreach (VatDetail vd in VatDetails)
                {
                    vd.AfterDeserialization(this);
                }
            }
            if (TransactionTaxes != null)
            {
                foreach (TaxDetail td in TransactionTaxes)
                {
                    td.AfterDeserialization(this);
                }
            }
			 
			// Articles and menus, fetched with the recursive flag, are each rebound together with
			// their own owner.
			List<TransArticle> talist = this.GetTransactionItems<TransArticle>(true);
            for (int i = 0; i < talist.Count; i++)
            {
                TransArticle ta = talist[i];
                ta.AfterDeserialization(bl, ta.Owner);
            }

            List<TransMenu> menuList = this.GetTransactionItems<TransMenu>(true);
            for (int i = 0; i < menuList.Count; i++)
            {
                TransMenu tm = menuList[i];
                tm.AfterDeserialization(bl, tm.Owner);
            }

            // Dietary attributes are handled only when there are no suspensions or when
            // WaitSyncTables returns false.
            if (bl.DBM.Suspensions == null || (bl.DBM.Suspensions != null && !bl.DBM.Suspensions.WaitSyncTables("")))
            {
                // A null attribute list matches neither branch, because the lifted comparisons on
                // a null Count are false; only an empty list triggers initialization.
                if (Customer != null && Customer.Data.DietaryAttributes?.Count == 0)
                {
                    // Initialization is skipped for a table whose closing is confirmed, and
                    // windows are invalidated only if initialization reports true and this is the
                    // current transaction.
                    if (Table == null || (Table != null && !Table.Data.ConfirmClosing))
                    {
                        if (bl.DB.InitializeCustomerDietaryAttributes(this, ref Customer.Data) && bl.IsCurrentTransaction(this))
                        {
                            bl.CoordinEvent(BLogic.BLogicEvents.InvalidateWindows, 2, null);
                        }
                    }
                }
                else if (Customer != null && Customer.Data.DietaryAttributes?.Count > 0)
                {
                    // A customer who already has attributes causes invalidation whether or not
                    // this is the current transaction.
                    bl.CoordinEvent(BLogic.BLogicEvents.InvalidateWindows, 2, null);
                }
            }
        }

        public bool HasDataDefined
        {
            // Counts sub-items of any type, so a transaction holding only payments or taxes still
            // reports data.
            get { return this.SubItemsCount > 0; }
        }

        public bool GetCanCancel(BLogic bl)
        {
            // Checks run in order and the first blocking condition returns false: a resume kept as
            // original that denies additions, the CannotCancel flag, a payment with a non-manual
            // card authorization, a customer card already written or marked CannotVoid, and an
            // article entered by drink dispenser.
            if (ResumeType.IsResumeAsOriginal() && ResumeType.IsDenyAddItems())
            {
                return false;
            }
            if (CannotCancel)
            {
                return false;
            }
            foreach (TransPayment tp in GetItems(typeof(TransPayment), true))
            {
                if (tp.CreditCardAuthorization != null && !tp.CreditCardAuthorization.ManualAuthorization)
                {
                    return false;
                }
            }
            if (Customer != null && Customer.Info != null)
            {
                if (Customer.Info.WriteCardResult == CardInfo.WriteResult.CannotVoid ||
                   Customer.Info.WriteCardResult == CardInfo.WriteResult.Written)
                {
                    return false;
                }
            }
            foreach (TransArticle ta in GetItems(typeof(TransArticle), true))
            {
                if (ta.Entered == EnterMode.DrinkDispenser)
                {
                    return false;
                }
            }

            // bl is dereferenced only when pre-print signatures exist, because the &&
            // short-circuits, so callers may pass null when there are none.
            if (this.PrePrintSignatures != null && bl.DB.SystemParameters.Country == DbSystemParameters.CountryCodes.PT)
            {
                return false;
            }
            return true;
        }
        public bool GetHasSaleItemsDefined(BLogic bl)
        {
            // A null PM is treated as false through ?? and the local checks follow.
            if (bl.PM?.HasSaleItemsDefined()??false)
            {
                return true;
            }
            // A menu counts only when an incomplete-menu article ID is configured or the last menu
            // is deleted, and a reservation counts only when the last reservation is explicit.
            if (GetLastItemOf(ItemTypes.TransArticle) != null
                || (GetLastItemOf(ItemTypes.TransMenu) != null && (bl.DB.SystemParameters.IncompleteMenuArticleID != 0 || ((TransMenu)GetLastItemOf(ItemTypes.TransMenu)).Deleted))
                || GetLastItemOf(ItemTypes.TransPrepayment) != null
                || GetLastItemOf(ItemTypes.TransManualTax) != null
                || (GetItems(ItemTypes.TransTableReservation, true).Count > 0 && ((TransTableReservation)GetLastItemOf(ItemTypes.TransTableReservation)).ExplicitReservation))
            {
                return true;
            }
            return false;
        }
        private object GetArticlesNumberObj(BLogic bl)
        {
            decimal retVal = GetArticlesNumber(bl);
            // Whole counts are returned boxed as int and fractional ones as decimal, for example 3
            // becomes 3 and 2.5 stays 2.5; a whole count outside the int range makes
            // Convert.ToInt32 throw OverflowException.
            if (retVal == Math.Round(retVal))
            {
                return Convert.ToInt32(retVal);
            }
            else
            {
                return retVal;
            }
        }
        public decimal GetArticlesNumber(BLogic bl)
        {
            decimal articleCount = 0;
            // Only direct sub-items are summed. When the country code is IT, automatically entered
            // items are skipped. Example: an article of quantity 2, a deleted article of 1 and a
            // menu of 1 give 3.
            for (int i = 0; i < this.SubItemsCount; i++)
            {
                TransItem currItem = this[i];
                if (bl.DB.SystemParameters.Country != DbSystemParameters.CountryCodes.IT || (currItem.Entered != EnterMode.Automatic))
                {
                    if (currItem.ItemType == ItemTypes.TransArticle)
                    {
                        TransArticle ta = ((TransArticle)currItem);
                        if (ta.Deleted == false)
                        {
                            articleCount += ta.GetSafeQuantity(bl);
                        }
                    }
                    if (currItem.ItemType == ItemTypes.TransMenu)
                    {
                        TransMenu tm = ((TransMenu)currItem);
                        if (tm.Deleted == false)
                        {
                            articleCount += tm.GetQuantity(bl);
                        }
                    }
                }
            }
            return articleCount;
        }

        public string GetArticlesNumberText(BLogic bl)
        {
            decimal articleCount = GetArticlesNumber(bl);
            // Fractional counts are shown with two decimals in the local format, so 2.5 becomes
            // "2.50" with the local separator.
            if (Math.Round(articleCount) != articleCount)
            {
                return articleCount.ToString("0.00", Trl.LocalFormat);
            }
            else
            {
                return articleCount.ToString();
            }
        }

        ///It serches for the last article that is not container to add an additional article into
        private TransItem GetAdditionOwner(BLogic bl)
        {
            // A selected item is returned only if it passes isValidOwnerArtile, with no climb
            // through additions; otherwise an error is shown and null is returned.
            TransItem ret = GetSelected();

            if (ret != null)
            {
                TransArticle lastState = ret as TransArticle;
                if (isValidOwnerArtile(lastState))
                {
                    return ret;
                }
                else
                {
                    bl.MsgError(Trl.T("The selected item is not a valid article"), int.MaxValue);
                }
            }
            else
            {
                // Without a selection, the newest valid article found by scanning from the end is
                // used.
                ArrayList aa = GetItems(typeof(TransArticle), true);
                for (int i = aa.Count - 1; i >= 0; i--)
                {
                    TransArticle ta = (TransArticle)aa[i];
                    if (isValidOwnerArtile(ta))
                    {
                        ret = ta;
                        break;
                    }
                }
                if (ret == null)
                {
                    bl.MsgError(Trl.T("The transaction does not contain any article."), int.MaxValue);
                }
                else
                {
                    TransArticle ta = ret as TransArticle;
                    // Climbs owners while the article is an addition, so the result is the nearest
                    // non-addition ancestor; if the chain reaches an owner that is not an article,
                    // an error is shown and null is returned.
                    while (ta != null && ta.Data.IsAddition)
                    {
                        ta = ta.Owner as TransArticle;
                    }
                    if (ta == null)
                    {
                        bl.MsgError(Trl.T("Cannot obtain last article"), int.MaxValue);
                    }
                    return ta;
                }
            }
            return null;
        }

        private bool isValidOwnerArtile(TransArticle ownerArt)
        {
            // A valid owner must be a manually or drink-dispenser entered article that is not a
            // container, a cover article or a supplement; null is rejected.
            if (ownerArt != null
                                && !ownerArt.Data.IsContainer
                                && !ownerArt.IsCoverArticle
                                && (ownerArt.Entered == EnterMode.Manually || ownerArt.Entered == EnterMode.DrinkDispenser)
                                && !ownerArt.IsSupplement)
            {
                return true;
            }
            return false;
        }

        public TransManualTax AddManualTax(BLogic bl, int taxManualId)
        {
            DbManualTax selectedTaxDef = bl.DB.GetTaxByID(taxManualId);

            // An unknown tax ID is both traced and shown to the operator, and null is returned
            // without changing the transaction.
            if (selectedTaxDef == null)
            {
                Trace.Trc("Unable to find tax with id {0}, operation aborted", taxManualId);
                bl.MsgError(Trl.T("Unable to find tax with id {0}, operation aborted", taxManualId), int.MaxValue);
                return null;
            }

            // The till ID is passed for both the till and the creating till, and the quantity
            // comes from the quantity buffer.
            TransManualTax retVal = new TransManualTax(bl.DB.Counters.GetNextTransItemID(), bl.DB.Till.ID, bl.CurrentOperator, bl.DB.Till.ID, this, selectedTaxDef);
            retVal.SetQuantity(bl, GetQuantityBuffer(bl, true));
            retVal.Positioning = ItemPositioning.Middle;
            AddItem(bl, retVal);
            // Totals are recalculated after the tax is added and before displays are told about
            // it, so displays read the updated total.
            CalculateTransTotal(bl);
            bl.UpdateDisplays((display) => display.AddManualTax(retVal));

            bl.RefreshTransactionItems();

            return retVal;
        }

        internal void ProcessArticlePopupLayers(BLogic bl, TransArticle article, Transaction transaction)
        {
            // Wraps the single article in a list and passes true to the list overload.
            List<TransArticle> list = new List<TransArticle>() { article };
            this.ProcessArticlePopupLayers(bl, list, transaction, true);
        }
    }
}
