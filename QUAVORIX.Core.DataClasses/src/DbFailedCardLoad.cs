/*
 * Keeps, for each failure, the date, till, card number, note value and the transaction number
 * where loading failed, with room for the transaction that recovers it.
 */
using System;
using QUAVORIX.Serialization.XMLs;

namespace QUAVORIX.Core.DataClasses
{
    // Records failed card-loadings to recover them later.
    [DbTable("failed_card_loads")]
    [SerializationMap("DbFailedCardLoad-8141d855-962f-41cb-b910-d4cfc18def3b")]
    [SerializationCompatibilityMap("QUAVORIX.FrontEnd.DataClasses.DbFailedCardLoad")]
    [Serializable]
    public class DbFailedCardLoad : LocalDBClassBase
    {
        [DbField("id")]
        public int ID;

        [DbField("failure_date")]
        public DateTime FailureDate;

        [DbField("till_id")]
        public int TillID;

        [DbField("card_num")]
        public string CardNum;

        [DbField("note_value")]
        public decimal NoteValue;

        [DbField("failure_trans_num")]
        public int FailureTransNum;

        /// <summary>
        /// With NullValue 0, a null recovery_trans_num and a stored 0 come out alike here.
        /// </summary>
        [DbField("recovery_trans_num", Nullable = true, NullValue = 0)]
        public int RecoveryTransNum;

        /// <summary>
        /// Has no DbField, so it names no column of failed_card_loads.
        /// </summary>
        public bool ModifiedOffline;
    }
}
