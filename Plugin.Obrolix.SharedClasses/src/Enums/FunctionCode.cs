/*
 * Declares the function code for removing an Obrolix coupon.
 */
namespace Plugin.Obrolix.SharedClasses.Enums
{
    using QUAVORIX.Translation;

    public enum FunctionCode
    {
        [Trl_T("Remove Obrolix coupon")]
        RemoveCoupon = 23120
    }
}
