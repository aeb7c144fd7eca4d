/*
 * Stores one archived set of three license codes, CodeA to CodeC, with the time it was archived,
 * in ad_license_archive46. The class is marked Serializable besides carrying the serialization
 * maps.
 */
using System;
using QUAVORIX.Serialization.XMLs;

namespace QUAVORIX.Core.DataClasses
{
    [Serializable]
    [DbTable("ad_license_archive46")]
    [SerializationMap("DbLicenseArchive-a08f2938-e5ba-4849-b2eb-5ae3ae35e1d8")]
    [SerializationCompatibilityMap("QUAVORIX.FrontEnd.DataClasses.DbLicenseArchive")]
    public class DbLicenseArchive : LocalDBClassBase
    {
        [DbField("id")]
        public int ID;

        [DbField("archived_timestamp")]
        public DateTime ArchivedTimestamp;

        [DbField("code_a")]
        public string CodeA;

        [DbField("code_b")]
        public string CodeB;

        [DbField("code_c")]
        public string CodeC;
    }
}
