/*
 * Record linking a till to a production center in monitor_prodcenters, with a flag saying whether
 * that center is included.
 */
namespace QUAVORIX.FrontEnd.DataClasses
{
    using System.CodeDom.Compiler;
    using System.Runtime.CompilerServices;
    using System.Xml.Serialization;
    using QUAVORIX.DbHelper;

    [DbTable("monitor_prodcenters")]
    public class DbMonitorProductionCenter : LocalDBClassBase
    {
        [DbField("id")]
        public int ID;
        [DbField("till_id")]
        public int TillID;
        [DbField("prodcenter_id")]
        public int ProductionCenterID;
        [DbField("included")]
        public bool Included;
    }
}
