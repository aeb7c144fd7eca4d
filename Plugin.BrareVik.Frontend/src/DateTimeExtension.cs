using System;
using System.Linq;

namespace Plugin.BrareVik.Frontend
{
    /// <summary>
    /// Provides extension for DateTime
    /// </summary>
    public static class DateTimeExtension
    {
        /// <summary>
        /// Checks whether this DateTime is between a certain range
        /// </summary>
        /// <param name="dt">This DateTime</param>
        /// <param name="from">The lowerbound</param>
        /// <param name="to">The upperbound</param>
        /// <returns>True if between the lowerbound and the upperbound</returns>
        public static bool Between(this DateTime dt, DateTime from, DateTime to)
        {
            // Both bounds are inclusive.
            return dt >= from && dt <= to;
        }
    }
}
