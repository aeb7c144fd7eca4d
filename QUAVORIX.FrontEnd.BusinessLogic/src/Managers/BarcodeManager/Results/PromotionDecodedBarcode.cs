/*
 * Result for a barcode that matches a promotion activation record, holding the promotion's code
 * and that record's activation barcode.
 */
namespace QUAVORIX.FrontEnd.BusinessLogic.Managers.BarcodeManager.Results;

public class PromotionDecodedBarcode : DecodedBarcodeBase
{
    #region Properties

    /// <inheritdoc />
    public override DecodedBarcodeTypes DecodedBarcodeType => DecodedBarcodeTypes.Promotion;

    public string PromotionCode { get; set; }
    public string ActivationBarcode { get; set; }
    #endregion
}
