using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Xml;


namespace QUAVORIX.Utilities
{
    public static class StringExtension
    {
        /// <summary>Base64 of the text's UTF-8 bytes.</summary>
        public static string ToBase64UTF8(this string value)
        {
            return Convert.ToBase64String(Encoding.UTF8.GetBytes(value ?? ""));
        }

        /// <summary>The text whose UTF-8 bytes the Base64 value holds.</summary>
        public static string FromBase64UTF8(this string value)
        {
            return Encoding.UTF8.GetString(Convert.FromBase64String(value ?? ""));
        }

        /// <summary>The values as text (invariant culture), in order.</summary>
        public static System.Collections.Specialized.StringCollection ToStringCollection<T>(this IEnumerable<T> values)
        {
            var collection = new System.Collections.Specialized.StringCollection();
            foreach (T value in values)
                collection.Add(Convert.ToString(value, System.Globalization.CultureInfo.InvariantCulture));
            return collection;
        }

        /// <summary>string.Format with the text as the format.</summary>
        public static string FormatWith(this string format, params object[] args)
        {
            return string.Format(format, args);
        }

        public static string Escape(this string args)
        {
            // Doubled braces let the text pass through as a literal format string; null input
            // throws.
            return args.Replace("{", "{{").Replace("}", "}}");
        }

        public static string NormalizePath(this string directoryName)
        {
            if (directoryName == null)
                return "";

            // Removes one trailing separator only: "a/b//" becomes "a/b/".
            if (directoryName.EndsWith("\\") || directoryName.EndsWith("/"))
                return directoryName.Substring(0, directoryName.Length - 1);
            return directoryName;
        }

        //Hersteller-File Modifcation Date (auf Sekunden genau!)
        public static DateTime GetFileTimestamp(this string fullPathFileName)
        {
            try
            {
                FileInfo myFile = new FileInfo(fullPathFileName);
                DateTime lastWrite = myFile.LastWriteTime;
                // Rebuilt from components to drop sub-second ticks; the result has
                // DateTimeKind.Unspecified.
                return new DateTime(lastWrite.Year, lastWrite.Month, lastWrite.Day,
                lastWrite.Hour, lastWrite.Minute, lastWrite.Second);
            }
            catch
            {
                // Any failure yields this fixed date instead of an exception.
                return new DateTime(2000, 1, 1);
            }
        }

        public static string Truncate(this string value, int maxLength)
        {
            return string.IsNullOrEmpty(value) ? value :
                value.Length <= maxLength ? value : value.Substring(0, maxLength);
        }

        /// <summary>
        /// How many of the four kinds of characters the password holds: lower case letters, upper
        /// case letters, digits and others (e.g. "Abc1" gives 3).
        /// </summary>
        public static int CheckPasswordPolicy(this string password)
        {
            if (string.IsNullOrEmpty(password))
                return 0;
            bool lower = false, upper = false, digit = false, other = false;
            foreach (char c in password)
            {
                lower |= char.IsLower(c);
                upper |= char.IsUpper(c);
                digit |= char.IsDigit(c);
                other |= !char.IsLetterOrDigit(c);
            }
            return (lower ? 1 : 0) + (upper ? 1 : 0) + (digit ? 1 : 0) + (other ? 1 : 0);
        }

        /// <summary>True when the text is not empty and holds only the digits 0-9.</summary>
        public static bool IsDigitsOnly(this string value)
        {
            if (string.IsNullOrEmpty(value))
                return false;
            foreach (char c in value)
            {
                if (c < '0' || c > '9')
                    return false;
            }
            return true;
        }

        /// <summary>The characters of the text with every one that is not a digit 0-9 turned into '0'.</summary>
        public static IEnumerable<char> ReplaceNoDigitByZero(this string value)
        {
            foreach (char c in value)
                yield return c >= '0' && c <= '9' ? c : '0';
        }

        /// <summary>The text without the characters that XML 1.0 cannot hold.</summary>
        public static string RemoveInvalidXmlChars(this string value)
        {
            if (value == null)
                return null;
            var result = new StringBuilder(value.Length);
            foreach (char c in value)
            {
                if (XmlConvert.IsXmlChar(c) || char.IsSurrogate(c))
                    result.Append(c);
            }
            return result.ToString();
        }

        /// <summary>Base64 of the HMAC-SHA256 of the text (UTF-8) keyed with key; the same text and key always give the same value.</summary>
        public static string HashBase64(this string value, string key)
        {
            using (var hmac = new System.Security.Cryptography.HMACSHA256(Encoding.UTF8.GetBytes(key ?? string.Empty)))
                return Convert.ToBase64String(hmac.ComputeHash(Encoding.UTF8.GetBytes(value ?? string.Empty)));
        }
    }
}
