/*
 * Holds one presence_operations row: an operator's In or Out operation at a till and shop, with
 * its timestamp.
 */
using System;
using QUAVORIX.Translation;

namespace QUAVORIX.FrontEnd.DataClasses
{
    [DbTable("presence_operations")]
    [Serializable()]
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
        /// The values start at 1, so the default value 0 matches no named member.
        /// </summary>
        public enum Types
        {
            In = 1,
            Out = 2
        }
    }
}
