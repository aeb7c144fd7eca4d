/*
 * An exception that carries the InsertSignatureError it was built with; the parameterless
 * constructor leaves SignatureError at its default value.
 */
using System;
using QUAVORIX.FrontEnd.Server;

namespace QUAVORIX.FrontEnd.BusinessLogic
{
    public class TransactionSignatureException : Exception
    {
        public InsertSignatureError SignatureError { get; private set; }
        public TransactionSignatureException() : base() { }
        public TransactionSignatureException(InsertSignatureError signatureError) : base()
        {
            this.SignatureError = signatureError;
        }
    }
}
