/*
 * Barcode symbologies; Undefined is the zero value, so a default or unset BarcodeType reads as
 * Undefined.
 */
namespace QUAVORIX.FrontEnd.Devices.SharedInterfaces
{
    public enum BarcodeType
    {
        Undefined,

        UpcA,
        UpcE,
        Ean13,
        Ean8,
        Gs1DataBarOmnidirectional,
        Gs1Expanded,
        Code39,
        Code128,
        Interleaved2Of5,
        Codabar,
        Code93,
        MsiPlessey,
        Standard2Of5,
        Pdf417,
        MicroPdf417,
        Datamatrix,
        QrCode,
        Maxicode,
        Aztec,
        Gs1DataBarLimited2DComposite
    }
}
