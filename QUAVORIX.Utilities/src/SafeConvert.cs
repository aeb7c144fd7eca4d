using System;
using System.Globalization;

namespace QUAVORIX.Utilities
{
    /// <summary>
    /// Conversions that never throw: null, DBNull, empty text and values that cannot be converted
    /// give the default (0, false, "", DateTime.MinValue) or null for the nullable forms. A null
    /// format provider means the current culture.
    /// </summary>
    public static class SafeConvert
    {
        public static int ToInt32(this object value, int iv = 0)
        {
            return ToNullableInt32(value) ?? iv;
        }

        public static int? ToNullableInt32(this object value)
        {
            return TryConvert(value, v => System.Convert.ToInt32(v, CultureInfo.CurrentCulture));
        }

        public static long ToInt64(object value)
        {
            return TryConvert(value, v => System.Convert.ToInt64(v, CultureInfo.CurrentCulture)) ?? 0L;
        }

        public static decimal ToDecimal(this object value, IFormatProvider provider = null)
        {
            return ToNullableDecimal(value, provider) ?? 0m;
        }

        public static decimal? ToNullableDecimal(object value, IFormatProvider provider = null)
        {
            return TryConvert(value, v => System.Convert.ToDecimal(v, provider ?? CultureInfo.CurrentCulture));
        }

        /// <summary>
        /// Text is read as true/false or as a number, where any value but zero is true.
        /// </summary>
        public static bool ToBoolean(this object value, bool defaultValue = false)
        {
            return ToNullableBoolean(value) ?? defaultValue;
        }

        public static bool? ToNullableBoolean(object value)
        {
            if (value is string text && !bool.TryParse(text.Trim(), out _))
            {
                decimal? number = ToNullableDecimal(text, CultureInfo.InvariantCulture);
                return number.HasValue ? number.Value != 0m : null;
            }
            return TryConvert(value, v => System.Convert.ToBoolean(v, CultureInfo.InvariantCulture));
        }

        public static DateTime ToDate(this object value, DateTime defaultValue = default(DateTime), IFormatProvider provider = null)
        {
            return ToNullableDate(value, provider) ?? defaultValue;
        }

        public static DateTime? ToNullableDate(object value, IFormatProvider provider = null)
        {
            return TryConvert(value, v => System.Convert.ToDateTime(v, provider ?? CultureInfo.CurrentCulture));
        }

        /// <summary>
        /// Null and DBNull give an empty string.
        /// </summary>
        public static string ToString(object value)
        {
            return value == null || value is DBNull ? string.Empty : System.Convert.ToString(value, CultureInfo.CurrentCulture);
        }

        /// <summary>
        /// True for the boxed numeric types only; numeric text is not numeric here.
        /// </summary>
        public static bool IsNumeric(this object value)
        {
            return value is sbyte || value is byte || value is short || value is ushort || value is int || value is uint
                || value is long || value is ulong || value is float || value is double || value is decimal;
        }

        public static bool IsDateTime(this object value)
        {
            return value is DateTime;
        }

        private static T? TryConvert<T>(object value, Func<object, T> convert) where T : struct
        {
            if (value == null || value is DBNull || (value is string text && text.Trim().Length == 0))
            {
                return null;
            }
            try
            {
                return convert(value is string s ? s.Trim() : value);
            }
            catch (Exception)
            {
                return null;
            }
        }
    }
}
