/*
 * Builds chained signatures for transactions and preprint documents. Each signed string joins five
 * parts: the bookkeeping date, the transaction timestamp, a document reference made of a type, the
 * till code and a sequence number, the total with two decimals, and the previous signature held by
 * the counters. The string is then passed to an RSA signer. CalculateTransSignature stores the
 * result on the transaction. CalculatePrePrintSignature appends a PrePrintData record and moves
 * the stored last preprint signature forward. One signer instance, created in the constructor,
 * serves both methods and GetSignatureExtract.
 */
using System;
using System.Globalization;
using QUAVORIX.Debug;
using QUAVORIX.Utilities;

namespace QUAVORIX.FrontEnd.BusinessLogic
{
    internal class DigitalSignaturePt : BaseDigitalSignature
    {
        private readonly IDigitalSignature sign;

        public DigitalSignaturePt(BLogic bl)
        {
            BL = bl;
            // Every signing and extract call in this class goes through this one signer.
            sign=new RSADigitalSignaturePt();
        }

        public override void CalculateTransSignature(Transaction transaction)
        {
            try 
            {
                string docType;
                // The counter returns the last number used and reports the document type through
                // docType, so adding one gives the next number: a counter of 41 yields 42.
                transaction.SignatureTransNum = BL.DB.Counters.GetSignatureTransNum(transaction, out docType) + 1;

                // o primeiro metodo de cálculo de assinatura usa FAC para os doc de débito desmaterializados, o segundo verifica o transnum na contagem para perceber se o doc foi emitido em papel para aqueles tipos de documento (FAC)
                if(transaction.SignatureTransNum==1 && docType=="FAC") {  
                    // Worked case: a FAC counter returning 0 gives 1, which is then replaced by
                    // the transaction's own TransNum; any other type with a first number keeps 1.
                    transaction.SignatureTransNum = transaction.TransNum;
                }

                // Invariant culture fixes date separators and the decimal point, so the same
                // transaction always yields the same string; each field ends with ';' and the
                // previous signature closes the string with no separator.
                string str = String.Format(CultureInfo.InvariantCulture, "{0:yyyy-MM-dd};", transaction.BookkeepingDate);
                str += String.Format(CultureInfo.InvariantCulture, "{0:yyyy-MM-ddTHH:mm:ss};", transaction.TransDate);
                str += String.Format("{0} {1}/{2};", docType, BL.DB.Till.Code, transaction.SignatureTransNum);
                
                // A total of 12.5 becomes "12.50;".
                str += String.Format(CultureInfo.InvariantCulture, "{0:0.00};", transaction.Total);
                str += BL.DB.Counters.LastSignature;
                transaction.Signature = sign.GetDigitalSignature(str);

                Trace.TrcFull("'{0}'->'{1}'", str, transaction.Signature);
            }
            catch (Exception e)
            {
                // On failure, the exception is logged and passed on to the caller.
                Trace.LogException(e, "Hash generation fails");
                throw;
            }
        }
        public override void CalculatePrePrintSignature(Transaction transaction)
        {
            try
            {
                // The reference uses the fixed type "CM" with this preprint number instead of the
                // transaction's document type.
                int preprintNum = BL.DB.Counters.GetNextPrePrintNum();

                string str = String.Format(CultureInfo.InvariantCulture, "{0:yyyy-MM-dd};", transaction.BookkeepingDate);
                str += String.Format(CultureInfo.InvariantCulture, "{0:yyyy-MM-ddTHH:mm:ss};", transaction.TransDate);
                str += String.Format("CM {0}/{1};",BL.DB.Till.Code, preprintNum);
                str += String.Format(CultureInfo.InvariantCulture, "{0:0.00};", transaction.Total);
                str += BL.DB.Counters.LastPrePrintSignature;

                string signature = sign.GetDigitalSignature(str);

                // The record keeps the signed string, the new signature and the previous one it
                // was chained to, so the chain can be checked later.
                PrePrintData preprintData = new PrePrintData(str, signature, BL.DB.Counters.LastPrePrintSignature,
                                                                preprintNum, transaction.BookkeepingDate, transaction.LastPreprintDate, transaction.Total, 
                                                                BL.DB.Till.ID, BL.DB.TillCode );

                if (transaction.PrePrintSignatures == null)
                    transaction.PrePrintSignatures = new System.Collections.Generic.List<PrePrintData>();
                transaction.PrePrintSignatures.Add(preprintData);
                
                // The chain head moves only after the record is added, so an exception earlier
                // leaves the previous signature in place for the next call.
                BL.DB.Counters.LastPrePrintSignature = signature;
                
                Trace.TrcFull("'{0}'->'{1}'", str, signature);
            }
            catch (Exception e)
            {
                // Unlike CalculateTransSignature, failures here are only logged and not rethrown,
                // so the caller goes on without a new preprint record.
                Trace.LogException(e, "Hash generation fails");
            }
        }
        public override string GetSignatureExtract(string signature)
        {
            return sign.GetExtract(signature);
        }
    }
}
