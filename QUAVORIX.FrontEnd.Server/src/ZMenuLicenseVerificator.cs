/*
 * Converts a license record's modules into "ID|quantity" strings and passes them, with the
 * customer, expiration and code fields, to another VerifyZMenuLicense overload.
 */
using System;
using System.Security.Cryptography;
using QUAVORIX.DbHelper;

namespace QUAVORIX.FrontEnd.Server
{
    public partial class DbAccess
    {
        private static partial class ZMenuLicenseVerificator
        {
            public static VerifyZMenuLicenseResult VerifyZMenuLicense(LicenseManager.ZMenuLicenseData licenseData)
            {
                string[] modules = new string[licenseData.Modules.Length];
                int i = 0;
                foreach (var module in licenseData.Modules)
                    modules[i++] = module.ModuleID.ToUpper() + '|' + module.ModuleQuantity.ToString("0", System.Globalization.NumberFormatInfo.InvariantInfo);

                return VerifyZMenuLicense(licenseData.CustomerName, licenseData.CustomerReference, licenseData.ExpirationDate, modules, licenseData.CodeA, licenseData.CodeB, licenseData.CodeC);
            }
        }
    }
}
