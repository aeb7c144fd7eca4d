/*
 * Declares an enum with two members fixed to negative integer values.
 */
namespace Plugin.SelfCheckout.Admin
{
    public enum PreviousScoVersion
    {
        Kiosk = -2,
        SelfCheckout = -1
    }
}
