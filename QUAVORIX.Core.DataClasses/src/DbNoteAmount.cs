/*
 * Record mapped to the note_amounts table through DbTable and DbField: each row holds a monetary
 * amount, a flag marking it as a coin, and a region id.
 */
namespace QUAVORIX.Core.DataClasses
{
    using QUAVORIX.Core.Debug;
    using QUAVORIX.Serialization.XMLs;

    [DbTable("note_amounts")]
    [SerializationMap("DbNoteAmount-1014ce5f-eabf-430e-b88a-f09e66722dfb")]
    [SerializationCompatibilityMap("QUAVORIX.FrontEnd.DataClasses.DbNoteAmount")]
    public class DbNoteAmount
        : LocalDBClassBase
    {
        [DbField("id")]
        public int ID = 0;
        [DbField("amount")]
        public decimal Amount;
        [DbField("is_coin")]
        public bool IsCoin;
        [DbField("region_id")]
        public int RegionId;

        public DbNoteAmount()
        {
        }
    }
}
