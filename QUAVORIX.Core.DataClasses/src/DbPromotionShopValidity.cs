/*
 * Gives a promotion's validity for one shop: a day of the week, a start and end time, and a date
 * window. DbPromotion holds these as PromotionValiditiesOverride.
 */
using System;
using QUAVORIX.Serialization.XMLs;

namespace QUAVORIX.Core.DataClasses
{
    [DbTable("promotion_shop_validities")]
    [SerializationMap("DbPromotionShopValidity-baa3bb7f-d288-4926-a0a8-cb139ce492a7")]
    [SerializationCompatibilityMap("QUAVORIX.FrontEnd.DataClasses.DbPromotionShopValidity")]
    public class DbPromotionShopValidity : LocalDBClassBase
    {
        [DbField("id")]
        public int ID;

        [DbField("shop_id")]
        public int shopID;

        [DbField("promotion_id")]
        public int PromotionID;

        [DbField("day_of_week")]
        public Days DayOfWeek;

        /// <summary>
        /// A null start_time reads as -1; end_time declares no such mapping.
        /// </summary>
        [DbField("start_time", NullValue = -1)]
        public int StartTime;

        [DbField("end_time")]
        public int EndTime;

        /// <summary>
        /// The defaults leave the date window open at both ends when not loaded.
        /// </summary>
        [DbField("valid_from")]
        public DateTime ValidFrom = DateTime.MinValue;

        [DbField("valid_to")]
        public DateTime ValidTo = DateTime.MaxValue;
    }
}
