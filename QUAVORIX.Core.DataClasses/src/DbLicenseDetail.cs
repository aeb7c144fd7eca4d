/*
 * Describes one licensed module: its ID and description, whether it is global, a LicenseModes
 * value and a till type filter. The two arrays hold its till and shop records but carry no
 * DbField. CompareTo makes a list of details sortable by module.
 */
using System;
using QUAVORIX.Serialization.XMLs;

namespace QUAVORIX.Core.DataClasses
{
    [Serializable]
    [DbTable("ad_license_details")]
    [SerializationMap("DbLicenseDetail-2cbe04a5-91a6-4d10-8cbf-b567decbf631")]
    [SerializationCompatibilityMap("QUAVORIX.FrontEnd.DataClasses.DbLicenseDetail")]
    public class DbLicenseDetail : LocalDBClassBase, IComparable<DbLicenseDetail>
    {
        [DbField("id")]
        public int ID;

        [DbField("module_id")]
        public string ModuleID;

        [DbField("module_description")]
        public string ModuleDescription;

        [DbField("is_global")]
        public bool IsGlobal;

        [DbField("license_mode")]
        public LicenseModes LicenseMode;

        [DbField("till_type_filter")]
        public string TillFilter;

        [DbField("show_extra_number")]
        public bool ShowExtraNumber;

        [SerializationMap("DbLicenseDetail+LicenseModes-1a89bbda-f7be-4109-9b18-5f01a921fef0")]
        [SerializationCompatibilityMap("QUAVORIX.FrontEnd.DataClasses.DbLicenseDetail+LicenseModes")]
        public enum LicenseModes
        {
            /// <summary>
            /// ByTill and ByShop reuse the values 0 and 1, so each pair is one value under two
            /// names.
            /// </summary>
            TillBased = 0,
            ShopBased = 1,
            ByTill = TillBased,
            ByShop = ShopBased
        }

        public DbLicenseDetailTill[] LicenseDetailTills;
        public DbLicenseDetailShop[] LicenseDetailShops;

        public int CompareTo(DbLicenseDetail other)
        {
            // Orders by ModuleID in invariant-culture order; String.Compare puts a null ModuleID
            // before any string.
            return String.Compare(ModuleID, other.ModuleID, StringComparison.InvariantCulture);
        }
    }
}
