/*
 * Represents one row of distribution_sets as fields bound to columns by DbField attributes, with
 * no logic of its own.
 */
using QUAVORIX.Utilities;
using QUAVORIX.Core.Debug;
using QUAVORIX.Serialization.XMLs;

namespace QUAVORIX.Core.DataClasses
{
    [DbTable("distribution_sets")]
    [SerializationMap("DbDistributionSet-c2a1360f-c39a-4e07-aef0-553608bd1d23")]
    [SerializationCompatibilityMap("QUAVORIX.FrontEnd.DataClasses.DbDistributionSet")]
    public class DbDistributionSet : LocalDBClassBase
    {
        [DbField("id")]
        public int ID;
        /// <summary>
        /// Code is an int here, whereas DbDistributionGroup.Code is a string, so the two codes
        /// cannot be compared directly.
        /// </summary>
        [DbField("code")]
        public int Code;
        [DbField("description")]
        public string Description;
        [DbField("subdirectory")]
        public string Subdirectory;
        [DbField("disable_fade")]
        public bool FadingDisabled;
    }
}
