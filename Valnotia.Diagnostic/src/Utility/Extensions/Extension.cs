using System;

namespace Valnotia.Utility.Extensions
{
    public static class Extension
    {
        /// <summary>
        /// True for null and for DBNull (a missing cell or a NULL column).
        /// </summary>
        public static bool IsNullOrDbNull(this object value)
        {
            return value == null || value is DBNull;
        }
    }
}
