/*
 * Maps one row of admin_permissions, which gives the access level a permission profile has for a
 * named function. Allowed takes NoPermission, ReadOnly or ReadWrite, with explicit values 0, 1 and
 * 2, so each level keeps its number even if the members are reordered. The string constants below
 * are function names meant for FunctionName, one per guarded feature.
 */
using QUAVORIX.Serialization.XMLs;
namespace QUAVORIX.Core.DataClasses
{
    [DbTable("admin_permissions")]
    [SerializationMap("DbAdminPermission-812d66ed-aa20-40c1-b026-2eda18615557")]
    [SerializationCompatibilityMap("QUAVORIX.FrontEnd.DataClasses.DbAdminPermission")]
    public class DbAdminPermission : LocalDBClassBase
    {
        /// <summary>
        /// TblName repeats the DbTable attribute's value as a constant usable in code; changing one
        /// without the other makes them disagree.
        /// </summary>
        public const string TblName = "admin_permissions";

        [SerializationMap("DbAdminPermission+Permission-f67fb468-ed4b-4dc7-b9ea-ae871f6ad3e3")]
        [SerializationCompatibilityMap("QUAVORIX.FrontEnd.DataClasses.DbAdminPermission+Permission")]
        public enum Permission { NoPermission = 0, ReadOnly = 1, ReadWrite = 2 }
        [DbField("id")]
        public int ID;
        /// <summary>
        /// The column is permission_profile_id while the field is named PermissionGroupID; both
        /// hold the same value.
        /// </summary>
        [DbField("permission_profile_id")]
        public int PermissionGroupID;
        [DbField("function_name")]
        public string FunctionName;
        [DbField("permission")]
        public Permission Allowed;

        /// <summary>
        /// The constant's name has an NF525 prefix but its value does not, so the stored function
        /// name is just ConfigurePeriodicCashflows.
        /// </summary>
        public const string PermNF525ConfigurePeriodicCashflows = "ConfigurePeriodicCashflows";
        public const string PermReportLogoSet  = "ReportLogoSet";
        public const string PermSetGlobalPricelevelFlag  = "SetGlobalPricelevelFlag";
        public const string PermPrintOnlyDrawerCount  = "PrintOnlyDrawerCount";
        public const string PermAdminAccess  = "AdminAccess";
        public const string PermLicenseDataForm  = "LicenseDataForm";
        public const string PermOperatorDelete  = "OperatorDelete";
        public const string PermReportCustomization  = "ReportCustomization";
        public const string PermAllowPrimaryShiftClosing  = "AllowPrimaryShiftClosing";
        public const string PermAllowTransactionReversal  = "AllowTransactionReversal";
        public const string PermAllowPrintInvoice  = "AllowPrintInvoice";
        public const string PermAllowDrawerCountOnOtherOperator  = "AllowDrawerCountOnOtherOperator";
        public const string PermAllowInitialDrawerCount  = "AllowInitialDrawerCount";
        public const string PermAllowFinalDrawerCount  = "AllowFinalDrawerCount";
        public const string PermAllowOpenNewShift  = "AllowOpenNewShift";
        public const string PermEnableButtonRefreshMacros  = "EnableButtonRefreshMacros";
        public const string PermEnableButtonRefreshCache  = "EnableButtonRefreshCache";
        public const string PermForcePasswordExpiration = "ForcePasswordExpiration";
        public const string PermAnonymizeCustomerData = "AnonymizeCustomerData";
    }
}
