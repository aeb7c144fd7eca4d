/*
 * Numeric function codes: 998 for the open order list, 999 for the ordered articles list.
 */
namespace Plugin.OrderAndDelivery.SharedClasses
{
    public class OrderAndDeliveryConst
    {
        public const int OpenOrderListFunCode = 998;
        public const int OrderedArticlesListFunCode = 999;
    }
}
