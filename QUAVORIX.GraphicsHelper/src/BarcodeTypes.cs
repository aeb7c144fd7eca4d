namespace QUAVORIX.GraphicsHelper
{
    /// <summary>
    /// The symbologies a printout can ask for by name (the "type" attribute, case-insensitive).
    /// </summary>
    public enum BarcodeTypes
    {
        CODE39,
        CODE128,
        EAN13,
        EAN8,
        UPCA,
        Interleaved2of5,
        QR,
        PDF417,
        QRCode = QR
    }
}
