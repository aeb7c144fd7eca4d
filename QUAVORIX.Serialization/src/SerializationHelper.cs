/*
 * Writes DateTime values as compact invariant-culture strings at one of three precisions, and
 * StringToDate tells them apart only by length (8, 15 or 19 characters). TrimEndZero separately
 * strips trailing zeros from decimal text.
 */
using System;
using System.Xml.Xsl;
using System.Xml.XPath;
using System.Globalization;

namespace QUAVORIX.Serialization
{
    public static class SerializationHelper
    {
        /// <summary>
        /// Picks the shortest format that loses nothing: date only at midnight, then seconds, then
        /// milliseconds. DateTime.MinValue and DateTime.MaxValue give null.
        /// </summary>
        public static string DateToString(DateTime date)
        {
            string toReturn = null;
            if (date > DateTime.MinValue && date < DateTime.MaxValue)
            {
                if (date == date.Date)
                {
                    //no t
                    toReturn = date.ToString("yyyyMMdd", CultureInfo.InvariantCulture);
                }
                else if (date.Millisecond == 0)
                {
                    toReturn = date.ToString("yyyyMMddTHHmmss", CultureInfo.InvariantCulture);
                }
                else
                {
                    toReturn = date.ToString("yyyyMMddTHHmmss.fff", CultureInfo.InvariantCulture);
                }
            }
            return toReturn;
        }
        public static string TrimEndZero(string str)
        {
            // Only text with a dot after its first character is trimmed, so "1.500" becomes "1.5",
            // "2.000" becomes "2", and "100" or ".50" stay as they are.
            if (str.IndexOf('.') > 0)
            {
                str = str.TrimEnd(new Char[] { '0' });
                if(str.EndsWith("."))
                {
                    str=str.Substring(0,str.Length-1);
                }
            }
            return str;
        }
        public static DateTime StringToDate(string dateString)
        {
            // Lengths match the three outputs of DateToString. Any other length returns
            // DateTime.MinValue, and a null string throws.
            if (dateString.Length == 19)
            {
                //with millis
                return DateTime.ParseExact(dateString,"yyyyMMddTHHmmss.fff", CultureInfo.InvariantCulture);
            }
            else if (dateString.Length == 15)
            {
                //without millis
                return DateTime.ParseExact(dateString, "yyyyMMddTHHmmss", CultureInfo.InvariantCulture);
            }
            else if (dateString.Length == 8)
            {
                //no daytime
                return DateTime.ParseExact(dateString, "yyyyMMdd", CultureInfo.InvariantCulture);
            }
            return DateTime.MinValue;
        }
    }
}
