/*
 * Defines the numeric codes a licence check can report, with the last six members declared as
 * aliases that share an earlier member's value.
 */
namespace QUAVORIX.Core.CommonLogic.Licensing
{
    /// <summary>
    /// After WirelessNumberTooHigh, explicit values leave gaps; entries after DemoLicenseInvalid
    /// continue from 15 as 16, 17 and 18.
    /// </summary>
    public enum CheckLicenseResult
    {
        LicenseOK = 0,
        /// <summary>
        /// Implicit values continue from LicenseOK, so LicenseExpired is 1 and
        /// WirelessNumberTooHigh is 8.
        /// </summary>
        LicenseExpired,
        InvalidCodeA,
        InvalidCodeB,
        InvalidCodeC,
        FENumberTooHigh,
        VMNumberTooHigh,
        LoaderNumberTooHigh,
        WirelessNumberTooHigh,
        KitchenMonitorNumberTooHigh = 10,
        LicenseVersionWrong = 13,
        DemoLicenseInvalid = 15,
        InfoTerminalNumberTooHigh,
        FailedFranchiseeNumber,
        LicenseDisabled,
        ConnectToLicenseServerError = 19,
        InternalLicenseRequiresLicenseServerConnection = 20,
        InvalidLicense = 21,
        ModuleNotLicensed = 22,
        Z_MenuNotAvailable = 23,
        Invalid = 24,
        /// <summary>
        /// Aliases add no new codes: Success equals 0 and InvalidWirelessNumber equals 8, so
        /// ToString on such a value may return either name.
        /// </summary>
        Success = LicenseOK,
        Expired = LicenseExpired,
        InvalidFrontEndNumber = FENumberTooHigh,
        InvalidVendingNumber = VMNumberTooHigh,
        InvalidCashLoaderNumber = LoaderNumberTooHigh,
        InvalidWirelessNumber = WirelessNumberTooHigh
    }
}
