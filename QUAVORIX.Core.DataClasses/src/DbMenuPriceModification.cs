/*
 * Records a price change for one menu at one price level, starting at ModificationDate with an
 * optional ModificationDateTo; NewPrice may be null so the default price is kept.
 */
using System;
using QUAVORIX.Serialization.XMLs;

namespace QUAVORIX.Core.DataClasses
{
    [Serializable]
    [SerializationMap("DbMenuPriceModification-d0bd6cb0-560c-4dc6-bdf5-ffe4b4406166")]
    [SerializationCompatibilityMap("QUAVORIX.FrontEnd.DataClasses.DbMenuPriceModification")]
    public class DbMenuPriceModification : LocalDBClassBase
    {
        /// <summary>
        /// Record ID
        /// </summary>
        [DbField("id")]
        public int id;

        /// <summary>
        /// MenuID and PricelevelID together pick the menu price this change applies to.
        /// </summary>
        [DbField("menu_id")]
        public int MenuID;

        [DbField("pricelevel_id")]
        public int PricelevelID;

        [DbField("modification_date")]
        public DateTime ModificationDate;

        [DbField("modification_date_to")]
        public DateTime? ModificationDateTo;

        /// <summary>
        /// Replacement price - Nullable to use the default
        /// </summary>
        [DbField("new_price")]
        public decimal? NewPrice;
    }
}
