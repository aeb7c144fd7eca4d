/*
 * Decodes the barcode described by a device BarcodeInfo into a decoded-barcode result.
 */
using QUAVORIX.FrontEnd.Devices.SharedInterfaces;

namespace QUAVORIX.FrontEnd.BusinessLogic.Adapters
{
    public interface IBarcodeLogic
    {
        Managers.BarcodeManager.Results.DecodedBarcodeBase DecodeBarcode(BarcodeInfo info);
    }
}
