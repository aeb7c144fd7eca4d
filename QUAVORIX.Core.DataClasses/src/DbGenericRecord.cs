using System;
using QUAVORIX.Serialization.XMLs;

namespace QUAVORIX.Core.DataClasses
{
    // This is the base class for DbUserGroup and DbVisibilityCriteria, that both
    // have a generic ID field.
    [Serializable]
    [SerializationMap("DbGenericRecord-7e18e0b8-a5f8-415c-b5a4-bd525fdc15f5")]
    [SerializationCompatibilityMap("QUAVORIX.FrontEnd.DataClasses.DbGenericRecord")]
    public class DbGenericRecord : LocalDBClassBase
    {
        /// <summary>
        /// The only mapped field; subclasses add the rest of their columns.
        /// </summary>
        [DbField("id")]
        public int ID;
    }
}
