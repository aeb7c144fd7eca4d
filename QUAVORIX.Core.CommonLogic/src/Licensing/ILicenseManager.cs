/*
 * Checks a license against a date and the current device counts, and reads its data.
 */
using System;

namespace QUAVORIX.Core.CommonLogic.Licensing
{
    public interface ILicenseManager
    {
        CheckLicenseResult CheckLicense(DateTime referenceDate, CheckCurrentNumbers currentNumbers);
        LicenseData GetLicenseData();
        LicenseInfo GetLicenseInfo(DateTime referenceDate);
    }
}
