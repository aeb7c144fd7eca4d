/*
 * Records how one till relates to one hall, as a row in till_halls.
 */
using QUAVORIX.Serialization.XMLs;
using QUAVORIX.Translation;


namespace QUAVORIX.Core.DataClasses
{
    [DbTable("till_halls")]
    [SerializationMap("DbTillHalls-1f2f36e3-2b27-4180-86ea-4ec0be3f78b9")]
    [SerializationCompatibilityMap("QUAVORIX.FrontEnd.DataClasses.DbTillHalls")]
    public class DbTillHalls : LocalDBClassBase
    {
        // *** DATABASE FIELDS ***

        [DbField("id")]                          public int     ID;
        /// <summary>
        /// TillID and HallID are both marked as unique key members, so together they form the key:
        /// one row per till and hall pair.
        /// </summary>
        [DbField("till_id", IsUniqueKeyMember = true)]
                                                 public int     TillID;
        [DbField("hall_id", IsUniqueKeyMember = true)]
                                                 public int     HallID;
        [DbField("used")]                        public TillHallsUsedTypes Used;


        // *** ENUMERATORS ***

        [SerializationMap("DbTillHalls+TillHallsUsedTypes-29f594ce-db67-44a9-8513-bacaf2e5f939")]
        [SerializationCompatibilityMap("QUAVORIX.FrontEnd.DataClasses.DbTillHalls+TillHallsUsedTypes")]
        public enum TillHallsUsedTypes
        {
            /// <summary>
            /// The values are fixed at 0, 1 and 2 because the used column stores the number;
            /// changing them would reinterpret existing rows.
            /// </summary>
            NotServed = 0,
            Served    = 1,
            Default   = 2
        }
    }
}
