using System;
using System.IO;


namespace QUAVORIX.Utilities
{
    public static class StringExtension
    {
        public static string Escape(this string args)
        {
            // Doubled braces let the text pass through as a literal format string; null input
            // throws.
            return args.Replace("{", "{{").Replace("}", "}}");
        }

        public static string NormalizePath(string directoryName)
        {
            if (directoryName == null)
                return "";

            // Removes one trailing separator only: "a/b//" becomes "a/b/".
            if (directoryName.EndsWith("\\") || directoryName.EndsWith("/"))
                return directoryName.Substring(0, directoryName.Length - 1);
            return directoryName;
        }

        //Hersteller-File Modifcation Date (auf Sekunden genau!)
        public static DateTime GetFileTimestamp(string fullPathFileName)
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
    }
}
