/*
 * Compares two strings while ignoring case and leading or trailing whitespace, by upper-casing and
 * trimming both; a null on either side throws NullReferenceException.
 */
namespace Valnotia.Diagnostic.Extensions
{
    public static class Extension
    {
        public static bool EqualsTrimNoCase(this string value, string valueToCompare)
        {
            return value.ToUpper().Trim().Equals(valueToCompare.ToUpper().Trim());
        }
    }
}
