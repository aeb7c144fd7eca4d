using QUAVORIX.Serialization.XMLs;

namespace QUAVORIX.Core.DataClasses
{
    /// <summary>
    /// Table 'monitor_prodcenters'
    /// Links a production center to a till. From that moment all articles which have this production center in the 'production_sequence' are automatically routed to that till.
    /// </summary>
    [DbTable("monitor_prodcenters")]
    [SerializationMap("DbMonitorProductionCenter-b22d59a4-2d8e-4f54-be02-ea6719250150")]
    [SerializationCompatibilityMap("QUAVORIX.FrontEnd.DataClasses.DbMonitorProductionCenter")]
    public class DbMonitorProductionCenter : LocalDBClassBase
    {
        /// <summary>
        /// Database id
        /// </summary>
        [DbField("id")]
        public int ID;
        /// <summary>
        /// Foreign key for till
        /// </summary>
        [DbField("till_id")]
        public int TillID;
        /// <summary>
        /// Connects to table 'prodcenters' (kitchens, stations, halls)
        /// </summary>
        [DbField("prodcenter_id")]
        public int ProductionCenterID;
        /// <summary>
        /// Include prodcenter for monitor route
        /// </summary>
        [DbField("included")]
        public bool Included;
    }
}
