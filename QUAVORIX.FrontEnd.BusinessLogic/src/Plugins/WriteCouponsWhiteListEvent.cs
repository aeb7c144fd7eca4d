using System.Collections.Generic;

namespace QUAVORIX.FrontEnd.BusinessLogic.Plugins
{
    /// <summary>
    /// A handler may write the white list of variable barcode coupons itself.
    /// </summary>
    public delegate void WriteCouponsWhiteListEvent(XmlStringWriter writer, List<TransPromotion.VariableBarcodeCouponData> couponsVariablePromotions, ref bool processed);
}
