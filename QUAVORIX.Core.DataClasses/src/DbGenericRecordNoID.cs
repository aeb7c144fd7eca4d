using System;
using QUAVORIX.Serialization.XMLs;

namespace QUAVORIX.Core.DataClasses
{
    // Like DbGenericRecord, but the ID field is missing, so that this class can be
    // used as a base class for non-id based tables as well
    [Serializable]
    [SerializationMap("DbGenericRecordNoID-a8e2601b-319f-4dd4-bf8e-dfafe87fb65b")]
    [SerializationCompatibilityMap("QUAVORIX.FrontEnd.DataClasses.DbGenericRecordNoID")]
    public class DbGenericRecordNoID : LocalDBClassBase
    {
    }
}
