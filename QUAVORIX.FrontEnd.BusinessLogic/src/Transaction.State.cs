using System;
using System.Collections.Generic;
using System.Linq;
using QUAVORIX.Core.DataClasses;
using QUAVORIX.Core.Debug;
using QUAVORIX.FrontEnd.BusinessLogic.Extensions;
using QUAVORIX.Translation;

namespace QUAVORIX.FrontEnd.BusinessLogic
{
    public partial class Transaction
    {
        [NonSerialized]
        private BLogic bl;

        /// <summary>
        /// The business logic this transaction was last handed to (set when it is made or deserialized
        /// for one, and by the split managers).
        /// </summary>
        public BLogic BL
        {
            get { return bl; }
            set { bl = value; }
        }

        #region Items held in the transaction
        /// <summary>
        /// The table line of the transaction, or null when it is not a table bill.
        /// </summary>
        public TransTable Table
        {
            get { return GetFirstItemOf<TransTable>(); }
        }

        /// <summary>
        /// The first customer line standing directly in the transaction, or null.
        /// </summary>
        public TransCustomer Customer
        {
            get
            {
                for (int i = 0; i < SubItemsCount; i++)
                {
                    if (this[i].ItemType == ItemTypes.TransCustomer) return (TransCustomer)this[i];
                }
                return null;
            }
        }

        /// <summary>
        /// The subsidy comes with the customer card; without a customer there is none.
        /// </summary>
        public TransSubsidy Subsidy
        {
            get { return Customer?.Subsidy; }
        }

        public TransTransCausal TransactionCausal
        {
            get { return GetFirstItemOf<TransTransCausal>(); }
        }
        #endregion

        #region Guests, dates, state
        /// <summary>
        /// Number of guests; -1 while it has not been set.
        /// </summary>
        public int GuestsNum
        {
            get { return guestsNum; }
            set { guestsNum = value; }
        }

        public void SetGuestsNum(BLogic bl, int guests)
        {
            guestsNum = guests;
            Trace.Log("Transaction {0}: guests number set to {1}", TransNum, guests);
        }

        /// <summary>
        /// The transaction date is taken from the business logic the first time it is asked for
        /// and kept from then on.
        /// </summary>
        public DateTime GetTransDate(BLogic bl)
        {
            if (transDate == DateTime.MinValue && bl != null)
            {
                transDate = bl.GetTransactionTimestamp();
            }
            return transDate;
        }

        public void SetTransDate(DateTime date)
        {
            transDate = date;
        }

        public DateTime TransDate
        {
            get { return transDate; }
            set { transDate = value; }
        }

        public bool Closed
        {
            get { return closed; }
            set { closed = value; }
        }

        /// <summary>
        /// How the transaction was resumed: the type of its latest resume, None when never resumed.
        /// </summary>
        public TransactionResumeData.DeleteTypes ResumeType
        {
            get
            {
                return ResumeInformation == null || ResumeInformation.Count == 0
                    ? TransactionResumeData.DeleteTypes.None
                    : ResumeInformation[ResumeInformation.Count - 1].ResumeType;
            }
        }

        /// <summary>
        /// A transaction resumed as the storno of another one.
        /// </summary>
        public bool IsStornoTransaction
        {
            get { return ResumeType.IsResumeAsStorno(); }
        }

        public int ResumedTransactionTillID
        {
            get { return resumedTransactionTillId; }
            set { resumedTransactionTillId = value; }
        }

        public DateTime GetCurrentCustomerBirthDate(BLogic bl)
        {
            return currentCustomerBirthDate;
        }

        /// <summary>
        /// True when the transaction holds a course caller for the course (the course was called).
        /// </summary>
        public bool IsCourseCalled(DbCourse course)
        {
            if (course == null)
                return false;
            foreach (TransCourseCaller call in GetItems(ItemTypes.TransCourseCaller, true))
            {
                if (call.Data != null && call.Data.ID == course.ID)
                    return true;
            }
            return false;
        }

        /// <summary>
        /// The customer's birth date given at the last age check of this transaction.
        /// </summary>
        public DateTime CurrentCustomerBirthDate
        {
            get { return currentCustomerBirthDate; }
            set { currentCustomerBirthDate = value; }
        }
        #endregion

        #region Totals
        public decimal Total
        {
            get { return total; }
        }

        /// <summary>
        /// The total shown on printouts: lines that are not printed are left out.
        /// </summary>
        public decimal PrintedTotal
        {
            get { return total - notPrintedTotal; }
        }

        public decimal? TaxTotal
        {
            get { return taxTotal; }
            set { taxTotal = value; }
        }

        public decimal? TaxTotalSubisidies
        {
            get { return taxTotalSubsidies; }
            set { taxTotalSubsidies = value; }
        }

        public decimal TotalExpenses
        {
            get { return totalExpenses; }
            set { totalExpenses = value; }
        }

        /// <summary>
        /// What is still to pay: the total less every payment whose amount is given. A payment
        /// without an amount takes the rest, so it does not count here.
        /// </summary>
        public decimal AmountToPay()
        {
            return AmountToPay(null);
        }

        /// <summary>
        /// What is still to pay, leaving out the given payment (the one asking for its amount).
        /// </summary>
        public decimal AmountToPay(TransPayment excludedPayment)
        {
            decimal paid = 0m;
            foreach (TransPayment p in GetPayments(null))
            {
                if (p != excludedPayment && p.IsAmountSpecified) paid += p.Amount;
            }
            return total - paid;
        }

        /// <summary>
        /// What is left for payments of the given type: the total less the payments of other types.
        /// </summary>
        public decimal AmountToPay(DbPayment.PaymentType paymentType)
        {
            decimal paid = 0m;
            foreach (TransPayment p in GetPayments(null))
            {
                if (p.IsAmountSpecified && p.Data.Type != paymentType) paid += p.Amount;
            }
            return total - paid;
        }
        #endregion

        #region Key and quantity buffers
        public string KeyBuffer
        {
            get { return _keyBuffer ?? ""; }
            set { _keyBuffer = value ?? ""; }
        }

        /// <summary>
        /// Returns the typed text and empties the buffer (and the displays showing it).
        /// </summary>
        public string GetKeyBuffer(BLogic bl = null)
        {
            string ret = KeyBuffer;
            KeyBuffer = "";
            bl?.UpdateDisplays(delegate (PosDisplay display) { display.KeyBuffer(""); });
            return ret;
        }

        public decimal QuantityBuffer
        {
            get { return _quantityBuffer; }
            set { _quantityBuffer = value; }
        }

        /// <summary>
        /// Quantity for the next item: the buffered quantity, else the number keyed in the key
        /// buffer, 1 when none was typed, negated when the negative sign is on. Clearing resets the
        /// quantity, a key buffer read as the quantity and the non persistent sign.
        /// </summary>
        public decimal GetQuantityBuffer(BLogic bl = null, bool clearAfterGet = true, DbMeasureUnit measureUnit = null, bool interactive = false)
        {
            decimal quantity;
            GetQuantityBuffer(bl, out quantity, clearAfterGet, measureUnit, interactive);
            return quantity;
        }

        public QuantityBufferStatus GetQuantityBuffer(BLogic bl, out decimal quantity, bool clearAfterGet, DbMeasureUnit measureUnit, bool interactive)
        {
            // decimal.MaxValue (and -1 left by ClearStatusVariables) mean no quantity was typed.
            bool specified = _quantityBuffer != decimal.MaxValue && _quantityBuffer != -1;
            decimal keyed = 0;
            bool fromKeys = !specified && KeyBuffer != "" && decimal.TryParse(KeyBuffer, System.Globalization.NumberStyles.Number, Trl.LocalFormat, out keyed);
            quantity = specified ? _quantityBuffer : fromKeys ? keyed : 1;
            if (NegativeQuantity) quantity = -quantity;
            if (clearAfterGet)
            {
                _quantityBuffer = decimal.MaxValue;
                if (fromKeys) GetKeyBuffer(bl);
                if (!PersistentNegativeQuantity) NegativeQuantity = false;
            }
            return specified || fromKeys ? QuantityBufferStatus.Ok : QuantityBufferStatus.NotSpecified;
        }

        public bool NegativeQuantity
        {
            get { return negativeQuantity; }
            set { negativeQuantity = value; }
        }
        #endregion

        #region Price level, course, causal, VAT forcing
        public DbPricelevel Pricelevel
        {
            get { return pricelevel; }
            set { pricelevel = value; }
        }

        /// <summary>
        /// Set when the price level was imposed (e.g. by an additional transaction) and must not
        /// follow the hall of the table.
        /// </summary>
        public bool IsPricelevelForced { get; set; }

        public void SetPricelevel(BLogic bl, DbPricelevel newPricelevel)
        {
            pricelevel = newPricelevel;
            Trace.Log("Transaction {0}: pricelevel {1}", TransNum, newPricelevel == null ? "none" : newPricelevel.Code);
        }

        public DbCourse CurrentCourse
        {
            get { return currentCourse; }
            set { currentCourse = value; }
        }

        public ArticleCausalData ArticleCausal
        {
            get { return articleCausal; }
        }

        public void SetArticleCausal(BLogic bl, ArticleCausalData causal)
        {
            articleCausal = causal;
        }

        public int ForceVATIndex
        {
            get { return forceVATIndex; }
            set { forceVATIndex = value; }
        }

        public int ForcedVATID
        {
            get { return forceVATID; }
            set { forceVATID = value; }
        }

        public int RecalcOriginalVATIndex
        {
            get { return recalcOriginalVATIndex; }
            set { recalcOriginalVATIndex = value; }
        }

        public int NewArticlesForcedVATIndex
        {
            get { return newArticlesForcedVATIndex; }
            set { newArticlesForcedVATIndex = value; }
        }

        public int NewArticlesForcedVATID
        {
            get { return newArticlesForcedVATID; }
            set { newArticlesForcedVATID = value; }
        }

        public int NewArticlesRecalcOriginalVATIndex
        {
            get { return newArticlesRecalcOriginalVATIndex; }
            set { newArticlesRecalcOriginalVATIndex = value; }
        }
        #endregion

        #region Promotions and cover charge
        public bool CalculateAllPromotions
        {
            get { return calculateAllPromotions; }
        }

        public void SetCalculateAllPromotions(BLogic bl, bool value)
        {
            calculateAllPromotions = value;
        }

        public bool InhibitAllPromotions
        {
            get { return inhibitAllPromotions; }
            set { inhibitAllPromotions = value; }
        }

        public bool InhibitCoverCharge
        {
            get { return inhibitCoverCharge || coverChargeSuspensions > 0; }
        }

        public void SetInhibitCoverCharge(BLogic bl, bool value)
        {
            inhibitCoverCharge = value;
        }
        #endregion
    }
}
