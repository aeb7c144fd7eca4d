/*
 * Adds a key ID and a FromDate to the DbKeyBase button fields for scheduling. Its column ID is
 * written in upper case, but DbFieldAttribute upper-cases every name, so it matches id as written
 * elsewhere.
 */
using System;
using QUAVORIX.Serialization.XMLs;

namespace QUAVORIX.Core.DataClasses
{
    // Scheduling for key activation
    [SerializationMap("DbKeyScheduling-3850b9b6-93e7-49ec-aea9-33f1fe0bdb40")]
    [SerializationCompatibilityMap("QUAVORIX.FrontEnd.DataClasses.DbKeyScheduling")]
    public class DbKeyScheduling : DbKeyBase
    {

        [DbField("ID")]
        public int ID;

        [DbField("key_id"    )]
        public int KeyID;

        [DbField("from_date" )]
        public DateTime FromDate;


    }
}
