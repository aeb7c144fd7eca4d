/*
 * Maps ond_order_filters: a named filter with a sort position, a sort field code and an optional
 * day count.
 */
using QUAVORIX.Core.DataClasses;

namespace Plugin.OrderAndDelivery.SharedClasses
{
    [DbTable("ond_order_filters")]
    public class DbOrderFilter : LocalDBClassBase
    {
        [DbField("id")]
        public int Id;

        [DbField("code")]
        public string Code;

        [DbField("sort_number")]
        public int SortNumber;

        [DbField("sort_by_field")]
        public int SortBy;

        [DbField("description")]
        public string Description;

        /// <summary>
        /// A nullable int, so a filter with no day limit holds null, not 0.
        /// </summary>
        [DbField("number_of_days")]
        public int? NumberOfDays;
    }
}
