/*
 * Declares the Obrolix service contract: bool authentication and availability checks, plus
 * loyalty, coupon and cart operations that each map a request data class to a response class.
 */
using Plugin.Obrolix.Consumer.DataClasses;

namespace Obrolix.Consumer
{
    public interface IObrolixConsumer
    {
        bool GetToken();
        bool Ping();
        WsCheckCardResponse CheckCustomer(WsCustomerRequest customerInfo);
        WsPointBalanceResponse GetPointsBalance(WsCustomerRequest customerInfo);
        CouponResponse CheckCoupon(Coupon coupon);
        WsCartResponse CartCheck(WsCart inputCart);
        WsCartResponse CartFinalize(WsCartResponse cartToFinalize);
        CartCancelResponse CartCancel(CartCancelInput cartToCancel);
    }
}
