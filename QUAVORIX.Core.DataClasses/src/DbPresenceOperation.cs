/*
 * Maps a row of presence_operations, which records the operator, till and shop, a timestamp, and
 * whether the operation was In or Out. The class is marked Serializable in addition to its
 * serialization maps.
 */
using System;
using QUAVORIX.Serialization.XMLs;

namespace QUAVORIX.Core.DataClasses
{
    [DbTable("presence_operations")]
    [Serializable]
    [SerializationMap("DbPresenceOperation-7d8dbe4f-e120-4f85-9f00-9ab21692601d")]
    [SerializationCompatibilityMap("QUAVORIX.FrontEnd.DataClasses.DbPresenceOperation")]
    public class DbPresenceOperation : LocalDBClassBase
    {
        [DbField("id")]
        public int ID;

        [DbField("till_id")]
        public int TillID;

        [DbField("shop_id")]
        public int ShopID;

        [DbField("operator_id")]
        public int OperatorID;

        [DbField("timestamp")]
        public DateTime Timestamp;

        [DbField("operation_type")]
        public Types OperationType;

        /// <summary>
        /// Types starts at 1, so 0 names no member and a default-constructed instance has an
        /// OperationType that is neither In nor Out.
        /// </summary>
        public enum Types : int
        {
            In = 1,
            Out = 2
        }
    }
}
