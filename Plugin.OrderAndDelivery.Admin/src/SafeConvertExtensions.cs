using System;
using QUAVORIX.Utilities;

namespace Plugin.OrderAndDelivery.Admin
{
    /// <summary>
    /// SafeConvert as extension methods of any value.
    /// </summary>
    internal static class SafeConvertExtensions
    {
        public static string SafeConvertToString(this object value) => SafeConvert.ToString(value);

        public static int SafeConvertToInt32(this object value) => SafeConvert.ToInt32(value);

        public static DateTime? SafeConvertToNullableDate(this object value) => SafeConvert.ToNullableDate(value);
    }
}
