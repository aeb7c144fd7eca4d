/*
 * Function codes numbered explicitly from 22010 upward, each labeled through Trl_T for
 * translation, so reordering members keeps every number.
 */
using QUAVORIX.Translation;

namespace Plugin.Renranix.SharedClasses.Enums
{
    public enum FunctionCode
    {
        [Trl_T("Get all orders")]
        GetAllOrders = 22010,
        [Trl_T("Order ready")]
        OrderReady=22011,
        [Trl_T("Get table number")]
        GetCodeNumberTable=22012,
        [Trl_T("Get Order customer detail")]
        GetOrderCustomerDetail=22013
    }
}
