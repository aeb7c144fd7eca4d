using System;

namespace QUAVORIX.Utilities
{
    public static class EnumExtensions
    {
        /// <summary>
        /// The one-character text of an enum whose values are character codes ('O' gives "O").
        /// </summary>
        public static string ToCharString(this Enum value)
        {
            return ((char)Convert.ToInt32(value)).ToString();
        }
    }
}
