/*
 * License kinds; the last three names are aliases equal to Internal, Demo and None.
 */
namespace QUAVORIX.Core.CommonLogic.Licensing
{
    public enum LicenseTypes
    {
        Productive = 0,
        Internal = 1,
        Demo = 2,
        None = 3,
        MultiCountry = 4,
        LicenseNotFound = 5,
        Invalid = 6,
        InternalLicense = Internal,
        DemoLicense = Demo,
        NoLicense = None
    }
}
