using System;
using QUAVORIX.DbHelper;

namespace QUAVORIX.FrontEnd.DataClasses
{
    [DbTable("note_amounts")]
    public class DbNoteAmount : LocalDBClassBase
    {
        [DbField("id")]
        public int ID;
        [DbField("amount")]
        public decimal Amount;
        [DbField("is_coin")]
        public bool IsCoin;
        [DbField("region_id")]
        public int RegionId;
    }
}
