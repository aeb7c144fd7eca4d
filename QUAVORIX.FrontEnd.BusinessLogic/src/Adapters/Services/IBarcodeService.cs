/*
 * Decodes a raw barcode string into a decoded-barcode result.
 */
namespace QUAVORIX.FrontEnd.BusinessLogic.Adapters.Services
{
    public interface IBarcodeService
    {
        Managers.BarcodeManager.Results.DecodedBarcodeBase DecodeBarcode(string barcode);
    }
}
