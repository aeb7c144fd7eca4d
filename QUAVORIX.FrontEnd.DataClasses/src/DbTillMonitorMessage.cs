/*
 * Record for a message text for a till, in till_monitor_messages, keyed by ID and TillID.
 */
namespace QUAVORIX.FrontEnd.DataClasses
{
    using System.CodeDom.Compiler;
    using System.Runtime.CompilerServices;
    using System.Xml.Serialization;
    using QUAVORIX.DbHelper;

    [DbTable("till_monitor_messages")]
    public class DbTillMonitorMessage : LocalDBClassBase
    {
        [DbField("id")]
        public int ID;
        [DbField("till_id")]
        public int TillID;
        [DbField("message")]
        public string Message;
    }
}
