/*
 * Result for a barcode that the database lookup flagged as a menu, carrying its menu code.
 */
namespace QUAVORIX.FrontEnd.BusinessLogic.Managers.BarcodeManager.Results;

public class MenuDecodedBarcode : DecodedBarcodeBase
{
    #region Properties

    /// <inheritdoc />
    public override DecodedBarcodeTypes DecodedBarcodeType => DecodedBarcodeTypes.Menu;

    public string MenuCode { get; set; }
    #endregion
}
