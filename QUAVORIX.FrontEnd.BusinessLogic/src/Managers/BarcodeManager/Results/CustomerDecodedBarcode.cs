/*
 * Result for a barcode that decoded as a customer badge, holding the card number and whether it
 * was typed manually.
 */
namespace QUAVORIX.FrontEnd.BusinessLogic.Managers.BarcodeManager.Results;

public class CustomerDecodedBarcode : DecodedBarcodeBase
{
    #region Properties

    /// <inheritdoc />
    public override DecodedBarcodeTypes DecodedBarcodeType => DecodedBarcodeTypes.Customer;

    public string CardNum { get; set; }
    public bool IsManual { get; set; }
    #endregion
}
