namespace QUAVORIX.FrontEnd.Server.LicenseManager
{
    /// <summary>
    /// Outcome of the ZMENU licence check, in the order the checks are made.
    /// </summary>
    public enum CheckZMenuLicenseResult
    {
        LicenseOK,
        MissingLicense,
        InvalidCodeA,
        InvalidCodeB,
        InvalidCodeC,
        ExpiredLicense,
        LicenseDataError,
        MainModuleNotValidForCountry,
        AdditionalTillsNotAllowedForCountry,
        UnlicensedTables,
        UnlicensedCustomers,
        UnlicensedPromotions,
        InvalidClientNumber,
        InvalidShopNumber,
        InvalidModuleActive,
        GenericError
    }
}
