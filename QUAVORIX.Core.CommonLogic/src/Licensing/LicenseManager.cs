/*
 * Reads license rows through the helper and checks them against a reference date and the counts of
 * devices in use. GetLicenseData builds the license object and takes its CodeC from the first
 * archive row sharing its CodeA and CodeB. GetLicenseInfo calls it again and adds module,
 * franchising and archive details. CheckLicense runs both and returns the first check that fails.
 * Both readers log any exception with the database alias and rethrow it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using QUAVORIX.Core.CommonLogic.Licensing.DbData;
using QUAVORIX.Core.CommonLogic.Logging;

namespace QUAVORIX.Core.CommonLogic.Licensing
{
    public class LicenseManager : ILicenseManager
    {
        ILicenseManagerHelper _helper;
        ILoggingHelper _logger;

        public LicenseManager(ILicenseManagerHelper helper, ILoggingHelper logger) {
            _helper = helper;
            _logger = logger;
        }

        /// <summary>
        /// Checks run in a fixed order and the first failure wins: disabled, signature, expiry,
        /// archive match, CodeC, each device count, then franchise admins. License data is read
        /// twice, once here and once inside GetLicenseInfo.
        /// </summary>
        public CheckLicenseResult CheckLicense(DateTime referenceDate, CheckCurrentNumbers currentNumbers) {
            LicenseData licenseData = GetLicenseData();
            if (licenseData == null) {
                _logger.Trc("CheckLicense: license not found");
                return CheckLicenseResult.LicenseExpired;
            }

            if (licenseData.LicenseDisabled)
                return CheckLicenseResult.LicenseDisabled;


            if (!licenseData.CheckValidSignature())
                return CheckLicenseResult.InvalidCodeA;

            // The comparison is strict, so a license whose expiry equals the reference date still
            // passes.
            if (licenseData.LicenseExpiryDate < referenceDate)
                return CheckLicenseResult.LicenseExpired;

            // Reached only after the basic checks pass, so module and archive details are read
            // only for a license that is enabled, correctly signed and unexpired.
            LicenseInfo licenseInfo = GetLicenseInfo(referenceDate);

            LicenseInfoArchive archive = null;
            // Takes the first archive entry matching both CodeA and CodeB; any later duplicates
            // are ignored.
            foreach (LicenseInfoArchive a in licenseInfo.ArchiveDetails) {
                if ((a.CodeA == licenseData.CodeA) && (a.CodeB == licenseData.CodeB)) {
                    archive = a;
                    break;
                }
            }
            if (archive == null)
                return CheckLicenseResult.InvalidCodeB;

            // The archive's CodeC replaces whatever GetLicenseData set, and only then is CodeC
            // checked.
            licenseData.CodeC = archive.CodeC;

            if (!licenseData.CheckValidCodeC())
                return CheckLicenseResult.InvalidCodeC;

            // A count equal to the licensed number passes; only a higher count fails. Example: 4
            // front ends with 4 licensed is fine, while 5 returns FENumberTooHigh before the other
            // counts are looked at.
            if (currentNumbers.FrontEndNumber > licenseInfo.LicensedFrontEndNumber)
                return CheckLicenseResult.FENumberTooHigh;
            if (currentNumbers.VendingNumber > licenseInfo.LicensedVendingNumber)
                return CheckLicenseResult.VMNumberTooHigh;
            if (currentNumbers.CashLoaderNumber > licenseInfo.LicensedCashLoaderNumber)
                return CheckLicenseResult.LoaderNumberTooHigh;
            if (currentNumbers.WirelessNumber > licenseInfo.LicensedWirelessNumber)
                return CheckLicenseResult.WirelessNumberTooHigh;
            if (currentNumbers.KitchenMonitorNumber > licenseInfo.LicensedKitchenMonitorNumber)
                return CheckLicenseResult.KitchenMonitorNumberTooHigh;
            if (currentNumbers.InfoTerminalNumber > licenseInfo.LicensedInfoTerminalNumber)
                return CheckLicenseResult.InfoTerminalNumberTooHigh;

            // Franchise admin licenses are summed and checked only when franchise rows exist.
            // Example: two franchisees with 3 and 4 admins against 6 licensed sum to 7 and fail.
            if (licenseInfo.FranchisingDetails.Count > 0) {
                int totalFranchAdminNumber = 0;
                foreach (LicenseInfoFranchising f in licenseInfo.FranchisingDetails) {
                    totalFranchAdminNumber += f.AdminNum;
                }
                if (totalFranchAdminNumber > licenseInfo.LicensedAdminNumber)
                    return CheckLicenseResult.FailedFranchiseeNumber;
            }

            return CheckLicenseResult.LicenseOK;
        }

        /// <summary>
        /// When no exception occurs, the object built here is returned. Any exception is logged
        /// with the alias and rethrown to the caller.
        /// </summary>
        public LicenseData GetLicenseData() {
            LicenseData licenseData = null;

            try {
                string dbServerName, dbUserName, dbType;
                _helper.GetAliasInfo(out dbServerName, out dbUserName, out dbType);

                licenseData = new LicenseData(_logger, _helper, dbServerName, dbUserName, dbType);

                // CodeB comes from the helper. CodeC starts empty and stays empty if no archive
                // row matches.
                licenseData.CodeB = _helper.CodeB;
                licenseData.CodeC = "";

                // A null archive list is tolerated and leaves CodeC empty; otherwise the first row
                // matching CodeA and CodeB wins.
                IList<LicenseArchive> licArchiveData = _helper.LicenseArchiveDbData;
                if (licArchiveData != null)
                    foreach (LicenseArchive la in licArchiveData)
                        if ((la.CodeA == licenseData.CodeA) && (la.CodeB == licenseData.CodeB)) {
                            licenseData.CodeC = la.CodeC; break;
                        }
            }
            catch (Exception ex) {
                _logger.LogException(ex, "Database alias: " + _helper.DbAlias);
                // A bare throw keeps the original stack trace for the caller.
                throw;
            }

            return licenseData;
        }

        /// <summary>
        /// Builds the license view for the reference date, attaches one module per detail row, then
        /// adds franchising and archive entries in the helper's order.
        /// </summary>
        public LicenseInfo GetLicenseInfo(DateTime referenceDate) {
            LicenseInfo licenseInfo = null;

            try {
                LicenseData licenseData = GetLicenseData();

                if (licenseData == null)
                    return null;

                licenseInfo = new LicenseInfo(licenseData, referenceDate, _logger);

                IList<LicenseDetails> licDetailsData = _helper.LicenseDetailsDbData;
                IList<DetailsPerShop> licShopData = _helper.DetailsPerShopsDbData;
                IList<DetailsPerTill> licTillData = _helper.DetailsPerTillsDbData;



                // Each detail row gets new till and shop lists, so links never carry over from one
                // module to the next.
                foreach (LicenseDetails detailsItem in licDetailsData) {
                    List<(int, int, int)> tillIds = new List<(int, int, int)>();
                    List<(int, int, int)> shopIds = new List<(int, int, int)>();
                    // Global modules keep both lists empty. A non-global module fills only the
                    // list for its mode, with tuples of row id, detail id and till or shop id
                    // taken from rows whose DetailId equals the detail's Id.
                    if (!detailsItem.IsGlobal) {
                        switch (detailsItem.LicenseMode) {
                            case LicenseModes.TillBased:
                                foreach (DetailsPerTill licTill in licTillData.Where(i => i.DetailId == detailsItem.Id)) {
                                    tillIds.Add((licTill.Id, licTill.DetailId, licTill.TillId));
                                }
                                break;
                            case LicenseModes.ShopBased:
                                foreach (DetailsPerShop licShop in licShopData.Where(i => i.DetailId == detailsItem.Id)) {
                                    shopIds.Add((licShop.Id, licShop.DetailId, licShop.ShopId));
                                }
                                break;
                        }
                    }
                    // The module gets a reference to the enclosing licenseInfo as well as its own
                    // lists.
                    licenseInfo.ModuleDetails.Add(new LicenseInfoModule(
                        detailsItem.Id,
                        detailsItem.ModuleId,
                        detailsItem.ModuleDescription,
                        detailsItem.IsGlobal,
                        detailsItem.ShowExtraNumber,
                        detailsItem.LicenseMode,
                        detailsItem.TillTypeFilter,
                        licenseInfo,
                        tillIds,
                        shopIds));
                }

                // A null franchising or archive list leaves those details empty; both feed the
                // franchise and archive checks in CheckLicense.
                IList<LicenseFranchising> licFranchData = _helper.LicenseFranchisingDbData;
                if (licFranchData != null)
                    foreach (LicenseFranchising lf in licFranchData)
                        licenseInfo.FranchisingDetails.Add(new LicenseInfoFranchising(lf.Id, lf.FranchiseeId, lf.AdminLicenses));

                IList<LicenseArchive> licArchiveData = _helper.LicenseArchiveDbData;
                if (licArchiveData != null)
                    foreach (LicenseArchive la in licArchiveData)
                        licenseInfo.ArchiveDetails.Add(new LicenseInfoArchive(la.Id, la.ArchiveTimeStamp, la.CodeA, la.CodeB, la.CodeC));

            }
            catch (Exception ex) {
                _logger.LogException(ex, "Database alias: " + _helper.DbAlias);
                throw;
            }

            return licenseInfo;
        }

    }
}
