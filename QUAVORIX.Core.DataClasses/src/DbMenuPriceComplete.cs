using System;
using QUAVORIX.Serialization.XMLs;

namespace QUAVORIX.Core.DataClasses
{
    /// <summary>
    /// Record of menu_prices, unique on MenuID plus PricelevelID, so each menu has at most one
    /// price per pricelevel.
    /// </summary>
    [Serializable]
    [DbTable("menu_prices")]
    [SerializationMap("DbMenuPriceComplete-c00d55ac-ad8f-4a64-9f82-8d465ef0551c")]
    [SerializationCompatibilityMap("QUAVORIX.FrontEnd.DataClasses.DbMenuPriceComplete")]
    public class DbMenuPriceComplete : LocalDBClassBase
    {
        /// <summary>
        /// Database ID
        /// </summary>
        [DbField("id")]
        public int ID;
        /// <summary>
        /// Foreign key to menu. If a menu price exists, then the price from this table should be taken (with the pricelevel). Otherwise the price to be taken is the one from the menu_items table.
        /// </summary>
        [DbField("menu_id", IsUniqueKeyMember = true)]
        public int MenuID;
        /// <summary>
        /// FK to the pricelevel to determine pull from which pricelevel to do the price determination.
        /// </summary>
        [DbField("pricelevel_id", IsUniqueKeyMember = true)]
        public int PricelevelID;
        /// <summary>
        /// A price that is the amount to increase or decrease the pricelevel (change the tax value from the pricelevel!)
        /// Can be absolute or relative (start of the formula with +- or not)
        /// </summary>
        [DbField("price")]
        public decimal Price;
        /// <summary>
        /// Basic arithmetic, not used always but it can be usedtocalculate something from this price or to do a price modification.
        /// </summary>
        [DbField("formula")]
        public string Fomula;
    }
}
