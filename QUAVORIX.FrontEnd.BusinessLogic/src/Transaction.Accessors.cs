using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using QUAVORIX.Core.DataClasses;
using QUAVORIX.Core.Debug;
using QUAVORIX.FrontEnd.BusinessLogic.Adapters.Repositories;
using QUAVORIX.FrontEnd.BusinessLogic.Result;
using QUAVORIX.SharedData;
using QUAVORIX.Translation;

namespace QUAVORIX.FrontEnd.BusinessLogic
{
    public partial class Transaction
    {
        #region Calls on the stored business logic
        public void CalculateTransTotal()
        {
            CalculateTransTotal(BL);
        }

        public void AfterDeserialization(BLogic bl)
        {
            AfterDeserialization(bl, false);
        }

        public void AfterDeserialization(bool makeSuspendedCopy)
        {
            AfterDeserialization(BL, makeSuspendedCopy);
        }

        public bool HasSaleItemsDefined
        {
            get { return GetHasSaleItemsDefined(BL); }
        }
        #endregion

        #region Payments
        /// <summary>
        /// Adds a payment by its ID; a refused payment shows its message and gives null.
        /// </summary>
        public TransPayment AddPayment(BLogic bl, int paymentID, decimal paymentAmount)
        {
            IResult<TransPayment> result = InternalAddPayment(bl, paymentID, null, paymentAmount);
            if (!result.IsSuccessful && !string.IsNullOrEmpty(result.ResultMessage))
            {
                bl.MsgError(result.ResultMessage, int.MaxValue);
            }
            return result.ResultObject;
        }

        /// <summary>
        /// Adds a payment by its code, handing the outcome back to the caller.
        /// </summary>
        public IResult<TransPayment> AddPayment(BLogic bl, string paymentCode, decimal paymentAmount)
        {
            DbPayment payment = ((IPaymentRepository)bl.DB).GetByCode(paymentCode);
            if (payment == null)
            {
                return new ErrorResult<TransPayment>(Trl.T("Payment with code '{0}' not found", paymentCode), true);
            }
            return InternalAddPayment(bl, payment.ID, null, paymentAmount);
        }

        /// <summary>
        /// A fingerprint of the payments (payment ID and amount of each), kept when the transaction
        /// is resumed so that a later change of payments can be recognised.
        /// </summary>
        public string GetPaymentsHash(BLogic bl)
        {
            StringBuilder sb = new StringBuilder();
            foreach (TransPayment p in GetPayments(bl))
            {
                sb.Append(p.Data.ID).Append(':').Append(p.Amount.ToString(System.Globalization.CultureInfo.InvariantCulture)).Append(';');
            }
            using (SHA1 sha = SHA1.Create())
            {
                return BitConverter.ToString(sha.ComputeHash(Encoding.UTF8.GetBytes(sb.ToString()))).Replace("-", "");
            }
        }
        #endregion

        #region Print counters
        public Dictionary<PrintDocType, int> GetPrintCounters(BLogic bl)
        {
            if (_printCounters == null) _printCounters = new Dictionary<PrintDocType, int>();
            return _printCounters;
        }

        public int GetPrintCounter(BLogic bl, PrintDocType docType)
        {
            int count;
            return GetPrintCounters(bl).TryGetValue(docType, out count) ? count : 0;
        }

        public void SetPrintCounter(BLogic bl, PrintDocType docType, int count)
        {
            GetPrintCounters(bl)[docType] = count;
        }

        /// <summary>
        /// Counts a print of the document (a negative count takes back a print); never below zero.
        /// </summary>
        public void AccountPrintOperation(BLogic bl, PrintDocType docType, int count)
        {
            SetPrintCounter(bl, docType, Math.Max(0, GetPrintCounter(bl, docType) + count));
        }

        public int GetOverallPrintCount(BLogic bl)
        {
            return GetPrintCounters(bl).Values.Sum();
        }
        #endregion

        #region Promotions
        /// <summary>
        /// Takes the promotions out of the transaction and has them all calculated again.
        /// </summary>
        public void ResetPromotions(BLogic bl, DbMenu.DeconstructionContext context = DbMenu.DeconstructionContext.Normal)
        {
            bl.PRM.RemovePromotions(this, context);
            SetCalculateAllPromotions(bl, true);
        }

        public void ResetPromotions()
        {
            ResetPromotions(BL);
        }
        #endregion

        #region Plain values
        public int NF525DocumentNumber
        {
            get { return _NF525DocumentNumber ?? 0; }
            set { _NF525DocumentNumber = value; }
        }

        public decimal OriginalGuestNum
        {
            get { return originalGuestNum; }
            set { originalGuestNum = value; }
        }

        public string FiscalVATCode
        {
            get { return fiscalVATCode; }
            set { fiscalVATCode = value ?? ""; }
        }

        public string CurrentSeatNumber
        {
            get { return currentSeatNumber; }
            set { currentSeatNumber = value ?? ""; }
        }

        public bool AutoAssignFiscalReturnID
        {
            get { return ValueOfAutoAssignFiscalReturnID; }
        }

        public void SetInvoiceIsDirect(bool value)
        {
            valueOfInvoiceIsDirect = value;
        }

        /// <summary>
        /// A transaction counts as deleted once it has its delete operator: a reversal sets only the
        /// delete type, on the original and on its reversal, neither of them deleted.
        /// </summary>
        public bool Deleted
        {
            get { return DeleteCashierID != 0; }
        }
        #endregion
    }
}
