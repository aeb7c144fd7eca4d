/*
 * Defines the function key code whose presses the plugin intercepts and handles.
 */
namespace Plugin.CreditCardManualPayment
{
    public enum KeyCodes
    {
        CreditCardManualPayment = 868
    }
}
