using System;
using QUAVORIX.Serialization.XMLs;

namespace Plugin.CALRAFEN.App.SharedClasses.Extensions
{
    /// <summary>
    /// Helper extensions on object used across the plugin.
    /// </summary>
    public static class ObjectExtension
    {
        /// <summary>
        /// Determina se una variabile è NULL o DBNULL
        /// </summary>
        /// <param name="value">variabile</param>
        /// <returns>true se la variabile è NULL o DBNULL</returns>
        public static bool IsNullOrDbNull(this object value)
        {
            // Both null and DBNull count as missing, because DataRow cells hold DBNull rather than
            // null.
            if (value == null)
                return true;

            if (value == DBNull.Value)
                return true;

            return false;
        }

        /// <summary>
        /// Serializes the object to a string and then Base64-encodes it. Null input returns null,
        /// not an empty string.
        /// </summary>
        public static string ToBase64(this object o)
        {
            if (o != null)
                return Extension.Base64Encode(new Serializator().SerializeToString(o));


            return null;
        }
    }
}
