/*
 * Fallback result returned when no badge, database record or plugin recognizes the barcode.
 */
namespace QUAVORIX.FrontEnd.BusinessLogic.Managers.BarcodeManager.Results;

public class UnknownDecodedBarcode : DecodedBarcodeBase
{
    #region Properties

    /// <inheritdoc />
    public override DecodedBarcodeTypes DecodedBarcodeType => DecodedBarcodeTypes.Unknown;
    #endregion
}
