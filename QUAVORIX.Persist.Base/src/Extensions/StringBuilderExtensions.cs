using System;
using System.Text;

namespace QUAVORIX.Persist.Base.Extensions
{
    public static class StringBuilderExtensions
    {
        public static StringBuilder RemoveLast(this StringBuilder sb, String value)
        {
            if (sb.Length < 1)
            {
                return sb;
            }
            // Finds the last ordinal match, so RemoveLast(",") on "a,b," yields "a,b"; a null
            // value throws ArgumentNullException.
            int index = sb.ToString().LastIndexOf(value, StringComparison.Ordinal);
            if (index < 0)
            {
                return sb;
            }
            sb.Remove(index, value.Length);
            return sb;
        }
    }
}
