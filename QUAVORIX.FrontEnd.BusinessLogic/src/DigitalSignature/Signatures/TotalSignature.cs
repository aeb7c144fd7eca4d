/*
 * Builds the total signature record of a transaction and writes it to the trans_totals table. The
 * constructor copies the signature fields already stored on the transaction, its date and its
 * progressive amount, and sums the discount and promotion amounts. WriteDBXMLFields then writes
 * the base fields followed by these four values.
 */
using System;
using QUAVORIX.Core.DataClasses;
using QUAVORIX.Core.Debug;
using QUAVORIX.FrontEnd.BusinessLogic.Signatures;

namespace QUAVORIX.FrontEnd.BusinessLogic.DigitalSignature.Signatures
{
    public class TotalSignature : BaseSignature
    {
        #region Fields

        public DateTime OperationDate;
        public decimal TotalDiscount;
        public decimal TotalAmount;
        public const short IsInvoice = 0;

        #endregion

        #region Constructors

        public TotalSignature(BLogic bl, Transaction transaction)
        {
            // Asserts that the transaction already carries a total signature and that the system
            // country code is FR.
            Trace.Assert(!string.IsNullOrEmpty(transaction?.TotalSignature) && bl.DB.SystemParameters.Country == Core.DataClasses.DbSystemParameters.CountryCodes.FR, "No need to calculate this signature!");

            PreviousSignature = transaction.PreviousTotalSignature;
            SignedToken = transaction.TotalSignedString;
            Signature = transaction.TotalSignature;
            IsFirstSignature = string.IsNullOrEmpty(bl.DB.Counters.LastTotalSignature) ? OuiNon.Non : OuiNon.Oui;
            OperationDate = transaction.GetTransDate(bl);

            // Discounts and promotions are added by absolute value, so a discount of -5 and a
            // promotion of -3 give a TotalDiscount of 8.
            TotalDiscount = 0;
            foreach (TransDiscount i in transaction.GetItems(TransItem.ItemTypes.TransDiscount, true))
            {
                if (i.TotalDiscount != 0)
                    TotalDiscount += Math.Abs(i.TotalDiscount);
            }

            foreach (TransPromotion i in transaction.GetItems(TransItem.ItemTypes.TransPromotion, true))
            {
                if (i.Amount != 0)
                    TotalDiscount += Math.Abs(i.Amount);
            }

            TotalAmount = transaction.ProgressiveAmount;
        }


        #endregion

        #region Override/Implementations
        public override string TableName => "trans_totals";

        /// <summary>
        /// The base fields are written first, and is_invoice is always written as 0.
        /// </summary>
        protected override void WriteDBXMLFields(BLogic bl, XmlStringWriter writer, Transaction t = null)
        {
            base.WriteDBXMLFields(bl, writer, t);
            writer.WriteField("operation_date", OperationDate);
            writer.WriteField("total_discount_amount", TotalDiscount);
            writer.WriteField("total_amount", TotalAmount);
            writer.WriteField("is_invoice", IsInvoice);
        }

        #endregion

    }
}
