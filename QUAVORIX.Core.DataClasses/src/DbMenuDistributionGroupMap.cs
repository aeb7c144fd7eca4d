/*
 * Maps a menu to a distribution group in the menu_distributed_group table, adding only the menu
 * foreign key to the mapping fields inherited from DbDistributionGroupMap.
 */
using QUAVORIX.Serialization.XMLs;

namespace QUAVORIX.Core.DataClasses
{
    [DbTable("menu_distributed_group")]
    [SerializationMap("DbMenuDistributionGroupMap-e9fa6b59-e9c6-4473-8f9e-4417fd6f1387")]
    [SerializationCompatibilityMap("QUAVORIX.FrontEnd.DataClasses.DbMenuDistributionGroupMap")]
    public class DbMenuDistributionGroupMap : DbDistributionGroupMap
    {
        /// <summary>
        /// Foreign key to the menu
        /// </summary>
        [DbField("menu_id")]
        public int MenuId;
    }
}
