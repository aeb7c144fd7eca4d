/*
 * Second mapping of the same persistences table that adds service connection columns: an address,
 * two ports, an instance name, an application path and an owner till id.
 */
namespace QUAVORIX.Core.DataClasses
{
    using QUAVORIX.Serialization.XMLs;

    [DbTable("persistences")]
    [SerializationMap("DbPersistenceCouchDb-471634bb-ae74-460e-8639-e600b31e153c")]
    public class DbPersistenceCouchDb
        : LocalDBClassBase
    {
        [DbField("id")]
        public int ID = 0;
        [DbField("code")]
        public string Code;
        [DbField("description")]
        public string Description;
        [DbField("till_id")]
        public int TillID = 0;
        [DbField("shop_id")]
        public int ShopID = 0;
        [DbField("service_ip")]
        public string ServiceIp;
        [DbField("service_port")]
        public string ServicePort;
        /// <summary>
        /// The field name differs from its column: port_httpd is read into SecondaryPort, and both
        /// ports are kept as strings.
        /// </summary>
        [DbField("port_httpd")]
        public string SecondaryPort;
        [DbField("instance_name")]
        public string InstanceName;
        [DbField("application_path")]
        public string ApplicationPath;
        [DbField("owner_till_id")]
        public int OwnerTillID = 0;
    }
}
