using QUAVORIX.Core.DataClasses;
using QUAVORIX.FrontEnd.LocalDatabase;

namespace QUAVORIX.FrontEnd.BusinessLogic
{
    public partial class Transaction
    {
        #region Document numbers
        public DocumentNumbers GetDocumentNumbers()
        {
            return new DocumentNumbers
            {
                TransactionNumber = TransNum != 0 ? TransNum : null,
                NF525DocumentNumber = _NF525DocumentNumber
            };
        }

        /// <summary>
        /// Gives the transaction its number from the counters (a reused number first).
        /// </summary>
        public void SetDocumentNumbers(BLogic bl, LocalCounters counters)
        {
            TransNum = counters.GetNextTransNum();
        }

        public void SetDocumentNumbers(LocalCounters counters)
        {
            SetDocumentNumbers(BL, counters);
        }

        /// <summary>
        /// Hands the transaction's numbers back to the counters and clears them.
        /// </summary>
        public void ReuseDocumentNumbers(LocalCounters counters)
        {
            ReuseDocumentNumbers(counters, GetDocumentNumbers());
            TransNum = 0;
            _NF525DocumentNumber = null;
        }

        public static void ReuseDocumentNumbers(LocalCounters counters, DocumentNumbers numbers)
        {
            if (numbers != null && numbers.TransactionNumber.GetValueOrDefault() > 0)
            {
#pragma warning disable 618
                counters.ReuseTransNum(numbers.TransactionNumber.Value);
#pragma warning restore 618
            }
        }

        /// <summary>
        /// Gives a reserved receipt number back to the counters; true when one was given back.
        /// </summary>
        public bool ReuseReceiptNum(BLogic bl, bool reserved)
        {
            if (!reserved || ReceiptNum == 0) return false;
            bl.DB.Counters.ReuseReceiptNum(ReceiptNum);
            ReceiptNum = 0;
            return true;
        }

        public bool ReuseInvoiceNum(BLogic bl, bool reserved)
        {
            if (!reserved || InvoiceNum == 0) return false;
            bl.DB.Counters.ReuseInvoiceNum(InvoiceNum);
            InvoiceNum = 0;
            return true;
        }
        #endregion

        #region Print counters, fiscal VAT code, resume state
        public void ResetPrintCounters(BLogic bl)
        {
            GetPrintCounters(bl).Clear();
        }

        /// <summary>
        /// Takes over the other transaction's print counts where they are higher than its own.
        /// </summary>
        public void MergePrintCounters(BLogic bl, Transaction other)
        {
            if (other == null) return;
            foreach (var counter in other.GetPrintCounters(bl))
            {
                if (counter.Value > GetPrintCounter(bl, counter.Key)) SetPrintCounter(bl, counter.Key, counter.Value);
            }
        }

        public bool SetFiscalVATCode(BLogic bl, string code)
        {
            FiscalVATCode = code;
            return true;
        }

        public bool IsResumed
        {
            get { return ResumeInformation != null && ResumeInformation.Count > 0; }
        }
        #endregion

        /// <summary>
        /// Adds a payment, in a currency or with a voucher when their ID is given.
        /// </summary>
        public TransPayment AddPayment(BLogic bl, int paymentID, int currencyID, int voucherID, decimal paymentAmount)
        {
            var result = currencyID != 0
                ? InternalAddPayment(bl, paymentID, currencyID, paymentAmount, DbPayment.PaymentType.Currency)
                : voucherID != 0
                    ? InternalAddPayment(bl, paymentID, voucherID, paymentAmount, DbPayment.PaymentType.Voucher)
                    : InternalAddPayment(bl, paymentID, null, paymentAmount);
            if (!result.IsSuccessful && !string.IsNullOrEmpty(result.ResultMessage))
            {
                bl.MsgError(result.ResultMessage, int.MaxValue);
            }
            return result.ResultObject;
        }
    }
}
