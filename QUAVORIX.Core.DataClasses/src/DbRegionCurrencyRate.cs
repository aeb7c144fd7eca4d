/*
 * Holds one exchange entry for a region: the local value, a change amount and the date from which
 * it holds. It has no DbTable attribute; ValidFrom defaults to DateTime.MinValue.
 */
using System;
using QUAVORIX.Serialization.XMLs;

namespace QUAVORIX.Core.DataClasses
{
    [SerializationMap("DbRegionCurrencyRate-324f91db-29d3-441e-bcfe-fe393513cba6")]
    [SerializationCompatibilityMap("QUAVORIX.FrontEnd.DataClasses.DbRegionCurrencyRate")]
    public class DbRegionCurrencyRate : LocalDBClassBase
    {
        [DbField("id")]
        public int ID;

        [DbField("region_id")]
        public int RegionID;

        [DbField("local_value")]
        public decimal LocalValue;

        /// <summary>
        /// must sum whit exchange rate to get change factor
        /// </summary>
        [DbField("change")]
        public decimal Change;

        [DbField("valid_from")]
        public DateTime ValidFrom = DateTime.MinValue;
    }
}
