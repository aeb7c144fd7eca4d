/*
 * Status values a key-press result carries; new results start as Undefined.
 */
namespace Plugin.PricelevelsDeployer.SharedClasses.Enums
{
    public enum BeforeKeyPressResultStatus
    {
        Ok = 0,
        Error = 1,
        Warning = 2,
        Undefined = 99
    }
}
