using System;
using QUAVORIX.Serialization.XMLs;

namespace QUAVORIX.Core.DataClasses
{
    /// <summary>
    /// Table "ad_license_info46"
    /// Contains license key
    /// </summary>
    [Serializable]
    [DbTable("ad_license_info46")]
    [SerializationMap("DbLicenseInfo-4dc0843c-e124-453e-914a-1f16eee7a857")]
    [SerializationCompatibilityMap("QUAVORIX.FrontEnd.DataClasses.DbLicenseInfo")]
    public class DbLicenseInfo : LocalDBClassBase
    {
        /// <summary>
        /// Database ID
        /// </summary>
        [DbField("id")]
        public int ID;
        /// <summary>
        /// License ID
        /// </summary>
        [DbField("license_id")]
        public string LicenseId;
        /// <summary>
        /// Owner of license
        /// </summary>
        [DbField("license_owner")]
        public string LicenseOwner;
        /// <summary>
        /// Describes some limitations like: no.of registration and back office license (license_data)
        /// </summary>
        [DbField("license_data")]
        public string LicenseData;
        /// <summary>
        /// Describes what modules are licensed
        /// </summary>
        [DbField("license_modules")]
        public string LicenseModules;
        /// <summary>
        /// Non-nullable DateTime, so a missing column value cannot be represented here and arrives
        /// as whatever the mapper assigns.
        /// </summary>
        [DbField("global_expiry_date")]
        public DateTime GlobalExpiryDate;
        /// <summary>
        /// Stored as a plain string alongside the license text fields; changing any of LicenseId,
        /// LicenseOwner, LicenseData, LicenseModules or the expiry date without also changing this
        /// keeps them out of step.
        /// </summary>
        [DbField("signature")]
        public string Signature;
    }
}
