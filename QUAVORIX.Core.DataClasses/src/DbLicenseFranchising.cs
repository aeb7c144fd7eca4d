using System;
using QUAVORIX.Serialization.XMLs;

namespace QUAVORIX.Core.DataClasses
{
    /// <summary>
    /// Record of ad_license_franchising holding how many administrative licenses a franchisee has;
    /// FranchiseeID is a string key, not an int.
    /// </summary>
    [Serializable]
    [DbTable("ad_license_franchising")]
    [SerializationMap("DbLicenseFranchising-88e08575-f1cf-4db4-8dec-2ed0591f4c1b")]
    [SerializationCompatibilityMap("QUAVORIX.FrontEnd.DataClasses.DbLicenseFranchising")]
    public class DbLicenseFranchising : LocalDBClassBase
    {
        /// <summary>
        /// Database ID
        /// </summary>
        [DbField("id")]
        public int ID;
        /// <summary>
        /// ID of the franchisee
        /// </summary>
        [DbField("franchisee_id")]
        public string FranchiseeID;
        /// <summary>
        /// Number of administrative licenses for that franchisee
        /// </summary>
        [DbField("admin_licenses")]
        public int AdminNum;
    }
}
