/*
 * Holds a signature record for a preprinted document, built from PrePrintData. The constructor
 * copies the preprint values and the signature-chain values into BaseSignature members. The
 * records belong to table trans_preprints_signatures. WriteDBXMLFields adds the bookkeeping date,
 * preprint date, preprint number and total amount after the base fields.
 */
using System;
using System.Xml.Serialization;
using QUAVORIX.Core.DataClasses;

namespace QUAVORIX.FrontEnd.BusinessLogic
{
    public class PreprintSignature : Signatures.BaseSignature
    {
        public DateTime BookkeepingDate;
        public string XmlDataTransaction;
        public DateTime PreprintDate;
        public int PreprintNumber;
        public decimal TotalAmount;

        public PreprintSignature(PrePrintData d) : base()
        {
            BookkeepingDate = d.BookkeepingDate;
            PreprintDate = d.PrePrintDate;
            PreprintNumber = d.PrePrintNumber;
            TotalAmount = d.TotalAmount;

            PreviousSignature = d.PreviousSignature;
            Signature = d.Signature;
            SignedToken = d.SignedString;
            IsFirstSignature = string.IsNullOrEmpty(d.PreviousSignature) ? OuiNon.Non : OuiNon.Oui;
            PrintImage = d.PrintImage;
            XmlDataTransaction = d.XmlTransData;
        }

		public override string TableName {
			get {
                return "trans_preprints_signatures";
			}
		}

		protected override void WriteDBXMLFields(BLogic bl, XmlStringWriter writer, Transaction t = null)
        {
            // The base fields are written first, so the four preprint fields follow them in the
            // output.
            base.WriteDBXMLFields(bl, writer, t);
            writer.WriteField("bookkeeping_date", BookkeepingDate);
            writer.WriteField("preprint_date", PreprintDate);
            writer.WriteField("preprint_num", PreprintNumber);
            writer.WriteField("total_amount", TotalAmount);
        }

    }
}
