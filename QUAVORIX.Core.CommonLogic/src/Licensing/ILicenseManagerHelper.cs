/*
 * Supplies the license tables, the database alias and connection details, and CodeB to
 * LicenseManager.
 */
using System.Collections.Generic;
using QUAVORIX.Core.CommonLogic.Licensing.DbData;

namespace QUAVORIX.Core.CommonLogic.Licensing
{
    public interface ILicenseManagerHelper
    {
        string DbAlias { get; }
        /// <summary>
        /// Qualified as DbData.LicenseInfo because, inside the Licensing namespace, the bare name
        /// would mean Licensing.LicenseInfo.
        /// </summary>
        DbData.LicenseInfo LicenseInfoDbData { get; }
        IList<LicenseArchive> LicenseArchiveDbData { get; }
        IList<LicenseDetails> LicenseDetailsDbData { get; }
        IList<DetailsPerShop> DetailsPerShopsDbData { get; }
        IList<DetailsPerTill> DetailsPerTillsDbData { get; }
        IList<LicenseFranchising> LicenseFranchisingDbData { get; }

        void GetAliasInfo(out string dbServerName, out string dbUserName, out string dbType);

        string CodeB { get; }
    }
}
