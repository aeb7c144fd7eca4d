namespace QUAVORIX.Core.CommonLogic.Licensing
{
    /// <summary>
    /// After WirelessNumberTooHigh, explicit values leave gaps; entries after DemoLicenseInvalid
    /// continue from 15 as 16, 17 and 18.
    /// </summary>
    public enum CheckLicenseResult
    {
        LicenseOK = 0,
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
        LicenseDisabled
    }
}
