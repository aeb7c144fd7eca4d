/*
 * Lists the three message severities that MessageData holds and maps to XML text.
 */
namespace Plugin.SelfCheckout.SharedClasses.Enums
{
    public enum MessageTypes
    {
        Warning,
        Error,
        OK
    }
}
