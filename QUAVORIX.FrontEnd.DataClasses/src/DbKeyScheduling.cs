/*
 * Maps a key scheduling entry that gives a key id and the date from which it applies.
 */
using System;

namespace QUAVORIX.FrontEnd.DataClasses
{
    public class DbKeyScheduling : DbKeyBase
    {
        [DbField("ID")]
        public int ID;
        [DbField("key_id")]
        public int KeyID;
        [DbField("from_date")]
        public DateTime FromDate;
    }
}
