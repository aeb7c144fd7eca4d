using QUAVORIX.FrontEnd.BusinessLogic.Managers.BarcodeManager.Results;
using QUAVORIX.FrontEnd.Devices.SharedInterfaces;

namespace QUAVORIX.FrontEnd.BusinessLogic.Managers.BarcodeManager
{
    /// <summary>
    /// Represents all possible barcode types
    /// </summary>
    public enum DecodedBarcodeTypes
    {
        /// <summary>
        /// Type not recognized.
        /// </summary>
        Unknown,
        /// <summary>
        /// Customer like EAN, SCCode or UUID.
        /// </summary>
        Customer,
        /// <summary>
        /// Article like EAN, SCCode or PLU.
        /// </summary>
        Article,
        /// <summary>
        /// Menu to assume.
        /// </summary>
        Menu,
        /// <summary>
        /// Promotion from article, menu or number.
        /// </summary>
        Promotion,
        /// <summary>
        /// Object identified by a plugin on desktop or cloud.
        /// </summary>
        Plugin
    }

    /// <summary>
    /// Interface BarcodeManager
    /// The barcode manager is responsible for the different steps after a barcode read event are executed,
    /// - extensibity to replace a barcode
    /// - detect barcode type
    /// - passing the handling to specific components to continue
    /// - processing the result for further use
    /// </summary>
    public interface IBarcodeManager
    {
        /// <summary>
        /// Decode the said barcode using the given businesslogic
        /// </summary>
        /// <param name="bl"></param>
        /// <param name="info"></param>
        /// <returns></returns>
        DecodedBarcodeBase DecodeBarcode(BLogic bl, BarcodeInfo info);
    }
}
