/*
 * Maps a row of production_center_notifies, pairing a production center id with a notify id;
 * DbProductionCenter holds rows of this type in its Notifications array.
 */
using QUAVORIX.Serialization.XMLs;

namespace QUAVORIX.Core.DataClasses
{
    [DbTable("production_center_notifies")]
    [SerializationMap("DbProductionCenterNotification-d049d474-9450-4deb-9984-2a9d8338f559")]
    [SerializationCompatibilityMap("QUAVORIX.FrontEnd.DataClasses.DbProductionCenterNotification")]
    public class DbProductionCenterNotification : LocalDBClassBase
    {
        [DbField("id")]
        public int ID;

        [DbField("production_center_id")]
        public int ProductionCenterID;

        [DbField("prodcenter_notify_id")]
        public int ProductionCenterNotifyID;
    }
}
