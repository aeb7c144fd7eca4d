/*
 * Converts OrderStatuses values to translated text, and text back to values.
 */
using System;
using QUAVORIX.Core.DataClasses;
using QUAVORIX.Translation;

namespace Plugin.OrderAndDelivery.SharedClasses
{
    public static class OrderStatusString
    {
        public static string GetStatusDescription(OrderStatuses status)
        {
            // Uses the operator's current language from Trl.
            return GetStatusDescription(status, Trl.GetOperatorLanguage());
        }

        public static string GetStatusDescription(OrderStatuses status, string language)
        {
            // A value not defined in the enum, such as an int cast to OrderStatuses, gives -1 and
            // the fixed "Unknown" text. That text is produced without the language argument.
            if(Array.IndexOf(Enum.GetValues(typeof(OrderStatuses)), status) == -1)
                return Trl.T("Unknown");
            return Trl.TrlEnum(status,language);
        }

        public static OrderStatuses GetValue(string enumeratedValue)
        {
            // Enum.Parse ignores case and throws ArgumentException for an unknown name. A digit
            // string such as "42" parses even if no status has that value.
            var status = (OrderStatuses)Enum.Parse(typeof(OrderStatuses), enumeratedValue, true);
            return status;
        }
    }
}
