namespace QUAVORIX.FrontEnd.BusinessLogic
{
    public partial class Transaction
    {
        /// <summary>
        /// How a transaction is written for the printer: as a pre-receipt, as a preview, or as
        /// the reprint of a given document type.
        /// </summary>
        public class SerializeToPrinterParameters
        {
            public bool IsPreprint { get; }
            public bool IsPrintoutPreview { get; }
            public BLogic.ReprintTransDocType? ReprintDocType { get; }

            public SerializeToPrinterParameters(bool isPreReceipt = false, bool isPrintoutPreview = false, BLogic.ReprintTransDocType? reprintTransDocType = null)
            {
                IsPreprint = isPreReceipt;
                IsPrintoutPreview = isPrintoutPreview;
                ReprintDocType = reprintTransDocType;
            }
        }
    }
}
