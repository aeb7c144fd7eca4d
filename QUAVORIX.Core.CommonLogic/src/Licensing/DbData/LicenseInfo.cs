/*
 * Stored license record: id, owner, license data and modules as XML strings, expiry date and
 * signature. The constructor copies each argument into the matching property without checks, and
 * the parameterless one leaves every property at its default.
 */
using System;

namespace QUAVORIX.Core.CommonLogic.Licensing.DbData
{
	public class LicenseInfo
	{
        public string LicenseId { get; set; }
        public string LicenseOwner { get; set; }
        public string LicenseDataXml { get; set; }
        public string LicenseModulesXml { get; set; }
        public DateTime ExpiryDate { get; set; }
        public string Signature { get; set; }

        public LicenseInfo() {
		}

        public LicenseInfo(string licenseId, string licenseOwner, string licenseDataXml, string licenseModulesXml, DateTime expiryDate, string signature) {

            LicenseId = licenseId;
            LicenseOwner = licenseOwner;
            LicenseDataXml = licenseDataXml;
            LicenseModulesXml = licenseModulesXml;
            ExpiryDate = expiryDate;
            Signature = signature;

        }
	}

}
