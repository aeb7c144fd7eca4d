/*
 * Joins the list's integers into one comma-separated string.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Plugin.BrareVik.Frontend
{
    /// <summary>
    /// Extends List of Int
    /// </summary>
    public static class ListIntExtension
    {
        public static string ToQueryString(this List<int> list) {
            StringBuilder builder = new StringBuilder();
            foreach (int tgroupId in list)
            {
                builder.Append(tgroupId + ",");
            }

            // The loop leaves a trailing comma, which TrimEnd strips, so [3, 7] builds "3,7," and
            // returns "3,7"; an empty list returns an empty string.
            return builder.ToString().TrimEnd(',');
        }
    }
}
