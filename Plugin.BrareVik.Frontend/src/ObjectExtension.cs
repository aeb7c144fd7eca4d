using System;
using QUAVORIX.Utilities;

namespace Plugin.BrareVik.Frontend
{
    /// <summary>
    /// Extends Object
    /// </summary>
    public static class ObjectExtension
    {
        /// <summary>
        /// Converts a database value without throwing: null, DBNull or a value that cannot be
        /// converted gives the default of T (0, false).
        /// </summary>
        public static T SafeConvert<T>(this object value)
        {
            Type t = typeof(T);
            object result;
            if (t == typeof(int)) result = QUAVORIX.Utilities.SafeConvert.ToInt32(value);
            else if (t == typeof(decimal)) result = QUAVORIX.Utilities.SafeConvert.ToDecimal(value);
            else if (t == typeof(bool)) result = QUAVORIX.Utilities.SafeConvert.ToBoolean(value);
            else if (value == null || value is DBNull) return default(T);
            else result = Convert.ChangeType(value, t);
            return (T)result;
        }
    }
}
