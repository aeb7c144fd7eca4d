/*
 * The handler gets the promotion and the optional barcodeValue, and may set activationBarcode and
 * processed.
 */
using QUAVORIX.Core.DataClasses;

namespace QUAVORIX.FrontEnd.BusinessLogic.Plugins
{
    public delegate void CreateSimpleVariableBarcodeEvent(DbPromotion promo, decimal? barcodeValue, ref string activationBarcode, ref bool processed);
}
