/*
 * Common base of decode results; each subclass reports its kind through DecodedBarcodeType.
 */
namespace QUAVORIX.FrontEnd.BusinessLogic.Managers.BarcodeManager.Results;

public abstract class DecodedBarcodeBase
{
    #region Properties

    public abstract DecodedBarcodeTypes DecodedBarcodeType { get; }
    #endregion
}
