namespace QUAVORIX.FrontEnd.BusinessLogic
{
    public partial class Transaction
    {
        /// <summary>
        /// Digital signature of a document of the transaction (the invoice): the signature, the
        /// previous one it chains to, the signed text and the image printed on the document.
        /// </summary>
        [System.Serializable]
        public class SignatureData
        {
            public string Signature = "";
            public string PrevSignature = "";
            public string SignedString = "";
            public string PrintImage = "";
        }
    }
}
