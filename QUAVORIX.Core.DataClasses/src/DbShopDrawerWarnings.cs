/*
 * Maps one row of shop_drawer_warnings, which holds a warning threshold for one kind of drawer
 * counter in a shop, with a CurrencyID and a decimal WarningAmount declared nullable with
 * NullValue 0.
 */
using QUAVORIX.Serialization.XMLs;

namespace QUAVORIX.Core.DataClasses
{
    /// <summary>
    /// Represent the Database's record of the same name.
    /// </summary>
    [SerializationMap("DbShopDrawerWarnings-e626a4cf-4424-47d9-8bc9-7c7ba87c24e8")]
    [SerializationCompatibilityMap("QUAVORIX.FrontEnd.DataClasses.DbShopDrawerWarnings")]
    [DbTable("shop_drawer_warnings")]
    public class DbShopDrawerWarnings : LocalDBClassBase
    {
        #region Nested types
        /// <summary>
        /// The values are not contiguous: 0 and 5 to 8 have no member, so a new instance, whose
        /// CounterType defaults to 0, holds no named type until one is assigned.
        /// </summary>
        [SerializationMap("DbShopDrawerWarnings+CounterTypes-509f800f-6320-4b50-9598-f81288d3add9")]
        [SerializationCompatibilityMap("QUAVORIX.FrontEnd.DataClasses.DbShopDrawerWarnings+CounterTypes")]
        public enum CounterTypes : int
        {
            Cash = 1,
            Cheque = 2,
            CreditCard = 3,
            Voucher = 4,
            Global = 9,
            Currency = 10,
            GlobalCash = 11
        }
        #endregion

        [DbField("id")]
        public int ID;
        /// <summary>
        /// ShopID is a string here, while DbShopPricelevelConversion keeps its ShopID as an int.
        /// </summary>
        [DbField("shop_id")]
        public string ShopID;
        [DbField("counter_type")]
        public CounterTypes CounterType;
        /// <summary>
        /// Detailed warning information for Cash counters.
        /// </summary>
        [DbField("currency_id")]
        public int CurrencyID;
        /// <summary>
        /// Warning amount.
        /// </summary>
        [DbField("warning_amount", Nullable = true, NullValue = 0)]
        public decimal WarningAmount;

        public DbShopDrawerWarnings()
        {}
    }
}
