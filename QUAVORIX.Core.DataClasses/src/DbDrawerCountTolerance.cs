/*
 * Holds one row of drawer_count_tolerances, a warning and an error tolerance for one shop, count
 * type and currency. ToleranceLevel lists the levels Disabled, Ok, Warning and Error as the
 * numbers 0 to 3.
 */
using System;
using QUAVORIX.Utilities;
using QUAVORIX.Core.Debug;
using QUAVORIX.Serialization.XMLs;

namespace QUAVORIX.Core.DataClasses
{
    [Serializable]
    [DbTable("drawer_count_tolerances")]
    [SerializationMap("DbDrawerCountTolerance-68a0a46c-f8c4-4aad-9968-b2ac07e11a66")]
    [SerializationCompatibilityMap("QUAVORIX.FrontEnd.DataClasses.DbDrawerCountTolerance")]
    public class DbDrawerCountTolerance : LocalDBClassBase
    {
        [SerializationMap("DbDrawerCountTolerance+ToleranceLevel-eebb306c-421c-4404-a34a-70e3f514f406")]
        [SerializationCompatibilityMap("QUAVORIX.FrontEnd.DataClasses.DbDrawerCountTolerance+ToleranceLevel")]
        public enum ToleranceLevel
        {
            Disabled = 0,
            Ok = 1,
            Warning = 2,
            Error = 3
        }

        [DbField("id")]
        public int ID;

        [DbField("shop_id")]
        public int ShopID;

        /// <summary>
        /// Reuses DbDrawerCountItem.CountType, so count_type here holds the same numbers as in
        /// drawer_count_items, aliases included.
        /// </summary>
        [DbField("count_type")]
        public DbDrawerCountItem.CountType Type;

        [DbField("currency_id")]
        public int CurrencyID;

        /// <summary>
        /// CurrencyCode has no DbField attribute, so it is not loaded or stored with the row and
        /// has to be filled in separately.
        /// </summary>
        public string CurrencyCode;

        [DbField("enabled")]
        public bool Enabled;

        [DbField("warning_tolerance")]
        public decimal WarningTolerance;

        [DbField("error_tolerance")]
        public decimal ErrorTolerance;
    }
}
