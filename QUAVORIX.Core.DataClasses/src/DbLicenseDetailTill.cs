using System;
using QUAVORIX.Serialization.XMLs;

namespace QUAVORIX.Core.DataClasses
{
    /// <summary>
    /// Record of the till_id/license_detail_id pair in ad_license_det_tills; one row per till
    /// assigned to a license detail, so a detail covering three tills has three rows.
    /// </summary>
    [Serializable]
    [DbTable("ad_license_det_tills")]
    [SerializationMap("DbLicenseDetailTill-016b4c48-ca7d-4cfd-94da-505df4ce835f")]
    [SerializationCompatibilityMap("QUAVORIX.FrontEnd.DataClasses.DbLicenseDetailTill")]
    public class DbLicenseDetailTill : LocalDBClassBase
    {
        /// <summary>
        /// Database ID for license detail till 
        /// </summary>
        [DbField("id")]
        public int ID;

        /// <summary>
        /// Foreign key for detail license 
        /// </summary>
        [DbField("license_detail_id")]
        public int LicenseDetailID;

        /// <summary>
        /// Foreign key for till
        /// </summary>
        [DbField("till_id")]
        public int TillID;

        /// <summary>
        /// Not stored: a row stands for one till, with no additional ones unless set.
        /// </summary>
        public int Quantity = 1;
        public int AdditionalQuantity;
    }
}
