using System;
using QUAVORIX.Core.DataClasses;

namespace QUAVORIX.FrontEnd.DataClasses
{
    #region DBConventionData

    /// <summary>
    /// Class rappresenting the "license_info" table
    /// </summary>
    [Serializable]
    [DbTable("ad_license_info")]
    [Obsolete("This class is obsolete from version 4.4")]
    public class DbConventionData: LocalDBClassBase
    {
        #region Fields

        /// <summary>
        /// Class ID
        /// </summary>
        [DbField("id")]
        public Int32 ID;

        /// <summary>
        /// Licencse version
        /// </summary>
        [DbField("license_version")]
        public String LicenseVersion;

        /// <summary>
        /// License ID
        /// </summary>
        [DbField("license_id")]
        public Int32 ConventionID;

        /// <summary>
        /// Licensee name
        /// </summary>
        [DbField("license_owner")]
        public String ConventionOwner;

        /// <summary>
        /// Max number of main till
        /// </summary>
        [DbField("admin_licenses")]
        public Int32 MainConventions;

        /// <summary>
        /// Max number of client till
        /// </summary>
        [DbField("frontend_licenses")]
        public Int32 ChildConventions;

        /// <summary>
        /// Max number of identified clients
        /// </summary>
        [DbField("fingerprint_licenses")]
        public Int32 ChildIdentifiedConventions;

        /// <summary>
        /// Max number of monitor license
        /// </summary>
        [DbField("monitor_licenses")]
        public Int32 ChildLockedConventions;

        /// <summary>
        /// Max number of auxialiary tills
        /// </summary>
        [DbField("vending_licenses")]
        public Int32 AuxiliaryConventions;

        /// <summary>
        /// Max number of loader till
        /// </summary>
        [DbField("loader_licenses")]
        public Int32 MealConventions;

        /// <summary>
        /// Max number of wireless tills
        /// </summary>
        [DbField("wireless_licenses")]
        public Int32 ValueConventions;

        /// <summary>
        /// Deprecated, not used
        /// </summary>
        [DbField("eft_licenses")]
        public Int32 MixConventions;

        /// <summary>
        /// Deprecated, not used
        /// </summary>
        [DbField("ticketmgr_licenses")]
        public Int32 ConventionFlag1;

        /// <summary>
        /// If true means that the convention is fully valid. This is deprecated
        /// </summary>
        [DbField("table_module")]
        public Boolean ValidConvention;

        /// <summary>
        /// Deprecated, not used
        /// </summary>
        [DbField("subsidy_module")]
        public Boolean ScaledValueConvention;

        /// <summary>
        /// Deprecated, not used
        /// </summary>
        [DbField("customer_module")]
        public Boolean AutomaticConvention;

        /// <summary>
        /// Deprecated, not used
        /// </summary>
        [DbField("promotion_module")]
        public Boolean ConventionActivation1;

        /// <summary>
        /// Deprecated, not used
        /// </summary>
        [DbField("plugin_realtimestock")]
        public Boolean ConventionActivation2;

        /// <summary>
        /// Deprecated, not used
        /// </summary>
        [DbField("intf_hotel")]
        public Boolean ExternalConvention1;

        /// <summary>
        /// Deprecated, not used
        /// </summary>
        [DbField("intf_drinkdisp")]
        public Boolean ExternalConvention2;

        /// <summary>
        /// Deprecated, not used
        /// </summary>
        [DbField("intf_erp")]
        public Boolean ExternalConvention3;

        /// <summary>
        /// Deprecated, not used
        /// </summary>
        [DbField("intf_hospital")]
        public Boolean ExternalConvention4;

        /// <summary>
        /// True mean that license should run into T-Demo environment
        /// </summary>
        [DbField("demo_license")]
        public Boolean SpecialConvention;

        /// <summary>
        /// Convention expiration date
        /// </summary>
        [DbField("expiration_date")]
        public DateTime ValidityDate;

        /// <summary>
        /// Value of the "code_a" property
        /// </summary>
        [DbField("code_a")]
        public String ConventionCardNumber;

        /// <summary>
        /// Value of the "code_b" property
        /// </summary>
        [DbField("code_b")]
        public String ConventionCustomerCode;

        /// <summary>
        /// Contains the hash code of some fields that should remain unchanged
        /// </summary>
        [DbField("code_c")]
        public String ConventionCompanyCode;

        #endregion
        #region Public Methods

        #endregion
    }

    #endregion

    #region DbConventionData44

    /// <summary>
    /// Class rappresenting the "license_info" table
    /// </summary>
    [Serializable]
    [DbTable("ad_license_info2")]
    public class DbConventionData44 : LocalDBClassBase
    {
        #region Fields

        /// <summary>
        /// Class ID
        /// </summary>
        [DbField("id")]
        public Int32 ID;

        /// <summary>
        /// Licencse version
        /// </summary>
        [DbField("license_version")]
        public String LicenseVersion;

        /// <summary>
        /// License ID
        /// </summary>
        [DbField("license_id")]
        public Int32 ConventionID;

        /// <summary>
        /// Licensee name
        /// </summary>
        [DbField("license_owner")]
        public String ConventionOwner;

        /// <summary>
        /// Max number of main till
        /// </summary>
        [DbField("admin_licenses")]
        public Int32 MainConventions;

        /// <summary>
        /// Max number of client till
        /// </summary>
        [DbField("frontend_licenses")]
        public Int32 ChildConventions;

        /// <summary>
        /// Max number of monitor license
        /// </summary>
        [DbField("monitor_licenses")]
        public Int32 ChildLockedConventions;

        /// <summary>
        /// Max number of auxialiary tills
        /// </summary>
        [DbField("vending_licenses")]
        public Int32 AuxiliaryConventions;

        /// <summary>
        /// Max number of loader till
        /// </summary>
        [DbField("loader_licenses")]
        public Int32 MealConventions;

        /// <summary>
        /// Max number of wireless tills
        /// </summary>
        [DbField("wireless_licenses")]
        public Int32 ValueConventions;

        /// <summary>
        /// Max number of external modules tills
        /// </summary>
        [DbField("cardinfo_licenses")]
        public Int32 ExtraConventions;

        /// <summary>
        /// True mean that license should run into T-Demo environment
        /// </summary>
        [DbField("demo_license")]
        public Boolean SpecialConvention;

        /// <summary>
        /// Convention expiration date
        /// </summary>
        [DbField("expiration_date")]
        public DateTime ValidityDate;

        /// <summary>
        /// Value of the "code_a" property
        /// </summary>
        [DbField("code_a")]
        public String ConventionCardNumber;

        /// <summary>
        /// Value of the "code_b" property
        /// </summary>
        [DbField("code_b")]
        public String ConventionCustomerCode;

        /// <summary>
        /// Contains the hash code of some fields that should remain unchanged
        /// </summary>
        [DbField("code_c")]
        public String ConventionCompanyCode;

        /// <summary>
        /// Modules in convention.
        /// </summary>
        public DbConventionDetail[] ConventionDetails;

        /// <summary>
        /// Modules available for franchising.
        /// </summary>
        public DbConventionFranchising[] ConventionFranchising;

        /// <summary>
        /// Modules in convention, but deactivated.
        /// </summary>
        public DbConventionArchive[] ConventionArchives;

        #endregion
        #region Public Methods
        #endregion
    }

    #endregion

    #region DbConventionDetail

    /// <summary>
    /// Class rappresenting the "license_details" table
    /// </summary>
    [Serializable]
    [DbTable("ad_license_details")]
    public class DbConventionDetail : LocalDBClassBase, IComparable<DbConventionDetail>
    {
        #region Fields

        /// <summary>
        /// License detail ID
        /// </summary>
        [DbField("id")]
        public Int32 ID;

        /// <summary>
        /// Module ID
        /// </summary>
        [DbField("module_id")]
        public String ModuleID;

        /// <summary>
        /// Module description (especially useful for new modules)
        /// </summary>
        [DbField("module_description")]
        public String ModuleDescription;

        /// <summary>
        /// True if module is license for each till, false if licensed for each shop
        /// </summary>
        [DbField("is_global")]
        public Boolean IsGlobal;

        /// <summary>
        /// Level of license computation. @see LicenseModes
        /// </summary>
        [DbField("license_mode")]
        public LicenseModes LicenseMode;

        /// <summary>
        /// Filtering mask for client tills
        /// </summary>
        [DbField("till_type_filter")]
        public String TillFilter;

        /// <summary>
        /// True if global module is active
        /// </summary>
        [DbField("global_active")]
        public Boolean GlobalActive;

        /// <summary>
        /// Number of license tills
        /// </summary>
        [DbField("num_tills")]
        public Int32 LicensedCount;

        /// <summary>
        /// @see ExtraNumber
        /// </summary>
        [DbField("show_extra_number")]
        public Boolean ShowExtraNumber;

        /// <summary>
        /// If not null stores the number of licensable tills for modules that normally are not
        /// </summary>
        [DbField("extra_number")]
        public Int32 ExtraNumber;

        #region Subtables
        /// <summary>
        /// Only meaningful if module is licensed by tills
        /// </summary>
        public DbConventionDetailTill[] ConventionDetailTills;

        /// <summary>
        /// Only meaningful if module is licensed by shop
        /// </summary>
        public DbConventionDetailShop[] ConventionDetailShops;
        #endregion
        #endregion
        #region Public Methods

        /// <summary>
        /// Allow comparison of database objects.
        /// </summary>
        public int CompareTo(DbConventionDetail other)
        {
            // Modules are ordered by ModuleID under invariant culture, so sorting a detail array
            // gives the same order on every till regardless of local culture settings. There is no
            // null check on the other record, so comparing against a null entry throws. Two
            // details with the same ModuleID compare as equal, and Array.Sort may leave them in
            // either order.
            return String.Compare(ModuleID, other.ModuleID, StringComparison.InvariantCulture);
        }
        #endregion

        #region Public Types
        /// <summary>
        /// Rappresentation of the 'license_mode' field
        /// </summary>
        public enum LicenseModes
        {
            /// <summary>
            /// TillBased is listed first and is therefore the enum's default value 0. A detail
            /// whose license_mode column reads back as 0 is till based, and the
            /// ConventionDetailTills rows apply to it.
            /// </summary>
            TillBased,
            /// <summary>
            /// ShopBased is value 1, and for it the ConventionDetailShops rows apply. The mapping
            /// stores the enum by its position, so inserting or reordering members would change the
            /// meaning of values already stored.
            /// </summary>
            ShopBased
        }
        #endregion
    }

    #endregion

    #region DbConventionDetailTill

    /// <summary>
    /// Class rappresenting the "license_det_tills" table
    /// </summary>
    [Serializable]
    [DbTable("ad_license_det_tills")]
    public class DbConventionDetailTill : LocalDBClassBase
    {
        #region Fields
        /// <summary>
        /// Class ID
        /// </summary>
        [DbField("id")]
        public Int32 ID;

        /// <summary>
        /// Reference to ConventionDetailID
        /// </summary>
        [DbField("license_detail_id")]
        public Int32 ConventionDetailID;

        /// <summary>
        /// Till ID
        /// </summary>
        [DbField("till_id")]
        public Int32 TillID;
        #endregion

        #region Public Methods

        #endregion
    }

    #endregion

    #region DbConventionDetailShop

    /// <summary>
    /// Class rappresenting the "license_det_shops" table
    /// </summary>
    [Serializable]
    [DbTable("ad_license_det_shops")]
    public class DbConventionDetailShop: LocalDBClassBase
    {
        #region Fields

        /// <summary>
        /// Class ID
        /// </summary>
        [DbField("id")]
        public Int32 ID;

        /// <summary>
        /// Reference to ConventionDetailID
        /// </summary>
        [DbField("license_detail_id")]
        public Int32 ConventionDetailID;

        /// <summary>
        /// Shop ID
        /// </summary>
        [DbField("shop_id")]
        public Int32 ShopID;

        #endregion
        #region Public Methods

        #endregion
    }

    #endregion

    #region DbConventionFranchising

    /// <summary>
    /// Class rappresenting the "license_franchising" table
    /// </summary>
    [Serializable]
    [DbTable("ad_license_franchising")]
    public class DbConventionFranchising : LocalDBClassBase
    {
        #region Fields

        /// <summary>
        /// Class ID.
        /// </summary>
        [DbField("id")]
        public Int32 ID;

        /// <summary>
        /// Franchisee identifier.
        /// </summary>
        [DbField("franchisee_id")]
        public String FranchiseeID;

        /// <summary>
        /// Max number of admin licenses ready to be reassigned.
        /// </summary>
        [DbField("admin_licenses")]
        public Int32 AdminNum;

        #endregion
        #region Public Methods

        #endregion
    }

    #endregion

    #region DbConventionArchive

    /// <summary>
    /// Class rappresenting the "license_archive" table
    /// </summary>
    [Serializable]
    [DbTable("ad_license_archive")]
    public class DbConventionArchive: LocalDBClassBase
    {
        #region Fields

        /// <summary>
        /// Class ID.
        /// </summary>
        [DbField("id")]
        public Int32 ID;

        /// <summary>
        /// Date and time of download from Online.
        /// </summary>
        [DbField("archived_timestamp")]
        public DateTime ArchivedTimestamp;

        /// <summary>
        /// Convention file identifier.
        /// </summary>
        [DbField("code_a")]
        public String CodeA;

        /// <summary>
        /// Customer identifier.
        /// </summary>
        [DbField("code_b")]
        public String CodeB;

        /// <summary>
        /// 4.4 file version.
        /// </summary>
        [DbField("code_c")]
        public String CodeC;

        #endregion
        #region Public Methods

        #endregion
    }

    #endregion

    #region DbTmpConvention

    /// <summary>
    /// Class rappresenting the "tmp_license" table
    /// </summary>
    [Serializable]
    [DbTable("ad_tmp_license")]
    public class DbTmpConvention : LocalDBClassBase
    {
        #region Fields

        /// <summary>
        /// Class ID.
        /// </summary>
        [DbField("ID")]
        public Int32 ID;

        /// <summary>
        /// Customer ID.
        /// </summary>
        [DbField("code_b")]
        public String ConventionCustomerCode;

        /// <summary>
        /// Conv. file upload timestamp.
        /// </summary>
        [DbField("timestamp")]
        public DateTime Timestamp;

        /// <summary>
        /// True if convention is fully valid.
        /// </summary>
        [DbField("is_valid")]
        public Boolean IsValid;

        /// <summary>
        /// Convention file digital signature.
        /// </summary>
        [DbField("checkcode")]
        public String CheckCode;

        #endregion
        #region Public Methods

        #endregion
    }
    #endregion
}
