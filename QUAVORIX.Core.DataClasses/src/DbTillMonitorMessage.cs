/*
 * Stores one message text for a till in till_monitor_messages. TillID ties the message to its
 * till, and Message holds the text with no length limit set here.
 */
using QUAVORIX.Serialization.XMLs;


namespace QUAVORIX.Core.DataClasses
{
    [DbTable("till_monitor_messages")]
    [SerializationMap("DbTillMonitorMessage-5c6046a9-2f7b-46ae-bfa3-dbe46efd9563")]
    [SerializationCompatibilityMap("QUAVORIX.FrontEnd.DataClasses.DbTillMonitorMessage")]
    public class DbTillMonitorMessage : LocalDBClassBase
    {
        // *** DATABASE FIELDS ***

        [DbField("id")]                                         public int         ID;
        [DbField("till_id")]                                    public int         TillID;
        [DbField("message")]                                    public string      Message;
    }
}
