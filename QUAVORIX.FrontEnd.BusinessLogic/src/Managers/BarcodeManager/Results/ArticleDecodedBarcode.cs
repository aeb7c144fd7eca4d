/*
 * Result for a barcode that the database lookup resolved to an article, carrying its article code.
 */
namespace QUAVORIX.FrontEnd.BusinessLogic.Managers.BarcodeManager.Results;

public class ArticleDecodedBarcode : DecodedBarcodeBase
{
    #region Properties

    /// <inheritdoc />
    public override DecodedBarcodeTypes DecodedBarcodeType => DecodedBarcodeTypes.Article;

    public string ArticleCode { get; set; }
    #endregion
}
