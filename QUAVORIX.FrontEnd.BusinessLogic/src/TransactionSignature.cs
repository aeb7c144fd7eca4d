using System;
using QUAVORIX.Core.DataClasses;
using QUAVORIX.Core.Debug;
using QUAVORIX.SharedData;
using QUAVORIX.Utilities;
using static QUAVORIX.Core.DataClasses.DbSystemParameters;

namespace QUAVORIX.FrontEnd.BusinessLogic
{
    /// <summary>
    /// This class represents the data needed to calculate and add the signature to the invoice printing output
    /// </summary>
    public class TransactionSignature : Signatures.BaseSignature
    {
        /// <summary>
        /// This field identifies the data of the main document that should be signed, meaning the transaction number for main document and payment
        /// sequence numbers for reprint and expense note
        /// </summary>
        public int DocumentNumber;
        /// <summary>
        /// This field represents the number of the print of the step, for normal document sign flow, it will always be 1, for reprint, it identifies its number (1, 2 etc)
        /// </summary>
        public int NumberOfPrint;
        /// <summary>
        /// The date of the signed operation. This date will be saved in the trans sign table
        /// </summary>
        public DateTime OperationDate;
        /// <summary>
        /// Represent the current signature operation type. This field is important to identify what kind of signature information will be
        /// The main document signature will have type = T, the reprint will be P and the expense note J
        /// </summary>
        public SignatureOperationType OperationType;
        /// <summary>
        /// The identifier for the user executing the action.
        /// </summary>
        public int? OperatorId;
        /// <summary>
        /// Packed fiscal data transaction related
        /// </summary>
        public string FiscalInfoPacked;

        /// <summary>
        /// This constructor is used to set the HMAC and PrintImage of the transaction to be used in the print of invoice
        /// </summary>
        /// <param name="bl">internal bl</param>
        /// <param name="myTransaction">the transaction that will be printed</param>
        public TransactionSignature(BLogic bl, Transaction myTransaction, bool copyPrintImage = (true))
        {
            // Only asserted; the constructor still runs when the signature is missing and throws
            // if the transaction is null.
            Trace.Assert((!string.IsNullOrEmpty(myTransaction?.Signature)), "Incomplete transaction signature data");

            switch (bl.DB.SystemParameters.Country)
            {
                case CountryCodes.FR:
                    // For FR the document number, signed token, first-signature flag and packed
                    // fiscal info come from the NF525 fields; the packed info is also stored back
                    // on the transaction.
                    DocumentNumber = myTransaction.NF525DocumentNumber;
                    SignedToken = myTransaction.TransSignedString;
                    // The flag is Non when no previous signature exists and Oui otherwise, and the
                    // other constructors follow the same rule.
                    IsFirstSignature = string.IsNullOrEmpty(myTransaction.PreviousSignature) ? Core.DataClasses.OuiNon.Non : Core.DataClasses.OuiNon.Oui;

                    if (myTransaction.PrintImage != null && copyPrintImage)
                        PrintImage = myTransaction.PrintImage;

                    FiscalInfoPacked = myTransaction.FiscalInfoPacked = myTransaction.GetFiscalInfoString(bl.DB.Shop);
                    break;
                case CountryCodes.PT:
                    // For PT the signature's own sequence number is used instead of the
                    // transaction number.
                    DocumentNumber = myTransaction.SignatureTransNum;
                    break;
                default:
                    DocumentNumber = myTransaction.TransNum;
                    break;
            }

            // The main document is always print 1; reprints and expense notes take their own
            // counters.
            NumberOfPrint = 1;
            PreviousSignature = myTransaction.PreviousSignature;
            Signature = myTransaction.Signature;
            OperationDate = myTransaction.GetTransDate(bl);
            OperatorId = myTransaction.OperatorID;

            // A storno child is signed as a cancellation; any other bill, including a storno
            // parent, as an ordinary closed bill.
            OperationType = (myTransaction.StornoDetails != null && myTransaction.StornoDetails.StornoType==StornoDetail.TransactionStornoType.StornoChild) ? SignatureOperationType.CancellationClosedBill : SignatureOperationType.OrdinaryClosedBill;
        }

        /// <summary>
        /// This constructor initializes the fields needed for printing the reprint information, at this moment, only the TransactionSignature.Signature was updated
        /// in database (trans_data_signatures) and needs to be printed
        /// </summary>
        /// <param name="reprintData"></param>
        /// <param name="mainDocumentSignature"></param>
        public TransactionSignature(RePrintData reprintData, TransactionSignature mainDocumentSignature)
        {
            Trace.Assert(!string.IsNullOrEmpty(reprintData?.Signature) && mainDocumentSignature != null, "Incomplete reprint signature data");

            // Reprints keep the main document's number so they stay linked to the original bill.
            DocumentNumber = mainDocumentSignature.DocumentNumber;
            OperationDate = reprintData.PrintDate;
            NumberOfPrint = reprintData.RePrintNumber;
            PreviousSignature = reprintData.PreviousSignature;
            IsFirstSignature = string.IsNullOrEmpty(reprintData.PreviousSignature) ? Core.DataClasses.OuiNon.Non : Core.DataClasses.OuiNon.Oui;
            Signature = reprintData.Signature;
            OperationType = reprintData.OperationType;
            OperatorId = reprintData.OperatorID;
            SignedToken = reprintData.SignedString;
            PrintImage = reprintData.PrintImage;
            FiscalInfoPacked = reprintData.FiscalInfoPacked;
        }

        /// <summary>
        /// This constructor initializes the fields needed for printing the expense note information, at this moment, only the TransactionSignature.Signature was updated
        /// in database (trans_data_signatures) and needs to be printed
        /// </summary>
        /// <param name="expenseNote"></param>
        /// <param name="mainDocumentSignature"></param>
        public TransactionSignature(ExpNoteData expenseNote, TransactionSignature mainDocumentSignature)
        {
            Trace.Assert(!string.IsNullOrEmpty(expenseNote?.Signature) && mainDocumentSignature != null, "Incomplete expense note signature data");

            DocumentNumber = mainDocumentSignature.DocumentNumber;
            OperationDate = expenseNote.ExpNoteDate;
            // The expense note counter fills the print number field.
            NumberOfPrint = expenseNote.ExpNoteTransactionCounter;
            PreviousSignature = expenseNote.PreviousSignature;
            IsFirstSignature = string.IsNullOrEmpty(expenseNote.PreviousSignature) ? Core.DataClasses.OuiNon.Non : Core.DataClasses.OuiNon.Oui;
            Signature = expenseNote.Signature;
            OperationType = SignatureOperationType.ExpenseNote;
            SignedToken = expenseNote.SignedString;
            PrintImage = expenseNote.PrintImage;
        }

        /// <summary>
        /// Static invoice signing call that can be then returned as signature. Can be used to sign all existing invoices at once
        /// </summary>
        /// <param name="bl">current bl</param>
        /// <param name="myTransaction">transaction</param>
        /// <returns>signed invoice</returns>
        public static TransactionSignature SignInvoice(BLogic bl, Transaction myTransaction)
        {
            TransactionSignature invoiceSignature = null;
            if (myTransaction != null)
            {
                // Only transactions with an invoice number above 0 and stored invoice signature
                // data are signed; otherwise null is returned.
                if (myTransaction.SignatureDataInvoice?.Signature != null && myTransaction != null && myTransaction.InvoiceNum > 0)
                {
                    SignatureOperationType operationType = myTransaction.IsStornoTransaction ? SignatureOperationType.CancellationInvoice : SignatureOperationType.Invoice;
                    // The main document signature is built only to get the document number; in FR
                    // building it also writes FiscalInfoPacked back onto the transaction.
                    invoiceSignature = new TransactionSignature(myTransaction.SignatureDataInvoice, new TransactionSignature(bl, myTransaction), myTransaction.InvoiceDate, 1, operationType);
                }
            }

            return invoiceSignature;
        }

        /// <summary>
        /// This constructor initializes the fields needed to print the signature information for a transaction of type invoice (part of the main transaction transaction sign)
        /// </summary>
        /// <param name="SignatureDataInvoice">the invoice signature generated saved in DB with it</param>
        /// <param name="mainDocumentSignature">the main document signature data</param>
        /// <param name="operationDate">transaction date</param>
        /// <param name="operationCounter">normally 1 for transaction print, can become greater if the reprint invoice supports</param>
        /// <param name="operationType">operation type of Invoice or Cancellation of invoice document</param>
        private TransactionSignature(Transaction.SignatureData SignatureDataInvoice, TransactionSignature mainDocumentSignature, DateTime operationDate, int operationCounter, SignatureOperationType operationType)
        {
            Trace.Assert(operationType== SignatureOperationType.Invoice || operationType == SignatureOperationType.CancellationInvoice, "Wrong operation type");
            Trace.Assert(!string.IsNullOrEmpty(SignatureDataInvoice?.Signature) && mainDocumentSignature != null, "Incomplete invoice transaction signature data");

            DocumentNumber = mainDocumentSignature.DocumentNumber;
            OperationDate = operationDate;
            NumberOfPrint = operationCounter;
            PreviousSignature = SignatureDataInvoice.PrevSignature;
            IsFirstSignature = string.IsNullOrEmpty(SignatureDataInvoice.PrevSignature) ? Core.DataClasses.OuiNon.Non : Core.DataClasses.OuiNon.Oui;
            Signature = SignatureDataInvoice.Signature;
            SignedToken = SignatureDataInvoice.SignedString;
            PrintImage = SignatureDataInvoice.PrintImage;
            OperationType = operationType;
        }

        public override string TableName { get { return "trans_signatures"; } }

        protected override void WriteDBXMLFields(BLogic bl, XmlStringWriter writer, Transaction t = null)
        {
            base.WriteDBXMLFields(bl, writer, t);
            writer.WriteField("trans_num", DocumentNumber);
            writer.WriteField("print_num", NumberOfPrint);
            writer.WriteField("operation_date", OperationDate);
            // An operator ID of 0 is treated like null and the column is left out.
            if (OperatorId != null && OperatorId != 0)
            {
                writer.WriteField("operator_id", OperatorId.Value);
            }
            // The operation type is stored as its single-character code.
            writer.WriteField("operation_type", OperationType.ToCharString());
            if (FiscalInfoPacked != null)
            {
                writer.WriteField("fiscal_info_pack", FiscalInfoPacked);
            }
        }
    }
}
