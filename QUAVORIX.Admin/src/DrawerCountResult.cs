/*
 * Carries a drawer count's outcome as items pairing a count type, tolerance level and difference
 * with a currency, plus flags and a retry limit.
 */
using System.Collections.Generic;

using QUAVORIX.Core.DataClasses;

namespace QUAVORIX.Admin
{
    public class DrawerCountResultItem
    {
        public DbDrawerCountItem.CountType CountType;
        public DbDrawerCountTolerance.ToleranceLevel ToleranceLevel;
        public decimal Difference;
        public int CurrencyID;
        public string CurrencyCode;
    }

    public class DrawerCountResults
    {
        /// <summary>
        /// Not initialised here, so it stays null until assigned.
        /// </summary>
        public List<DrawerCountResultItem> Items;
        public bool HardLimitExceeded;
        /// <summary>
        /// Starts empty rather than null.
        /// </summary>
        public string ExtraMessage = "";
        public bool CountSaved;
        public bool RetriesExceeded;
        public int MaxRetries;
    }
}
