/*
 * Turns a LicenseData into a read-only summary. It copies the identity and codes, reads each
 * SubLicence/Item of the license XML into a SubLicenseItem, and sums per item code the quantities
 * of items valid at a reference date. The Licensed...Number properties and GetQuantityPerModule
 * look up those sums and return 0 for codes that are not present. LicenseInfoModule takes a
 * LicenseInfo to size its till and shop lists. The remaining types are plain holders of ids and
 * codes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.Globalization;
using QUAVORIX.Core.CommonLogic.Logging;
using QUAVORIX.Utilities;

namespace QUAVORIX.Core.CommonLogic.Licensing
{
    /// <summary>
    /// An instance built by the parameterless constructor has no quantities, so every lookup
    /// returns 0 except LicensedAdminNumber, which reports 1.
    /// </summary>
    [Serializable]
    public class LicenseInfo
    {
        #region constants
        //module codes 
        public const string ModuleCodeAdmin = "admin";
        /// <summary>
        /// GetQuantityPerModule compares codes with ==, and item codes are lowercased when read, so
        /// these constants must stay lowercase to match.
        /// </summary>
        public const string ModuleCodeFrontEnd = "frontend";
        public const string ModuleCodeVending = "vending";
        public const string ModuleCodeCashLoader = "loader";
        public const string ModuleCodeWireless = "wireless";
        public const string ModuleCodeKitchenMonitor = "monitor";
        public const string ModuleCodeInfoTerminal = "cardinfo";
        public const string ModuleSelfOrdering = "selfordering";
        public const string ModuleCodeDrinkDispenser = "drinkdispenserinterface";
        public const string ModuleLoyalty = "loyaltybundle";

        public const string ModuleCodeMultiCountry = "multicountry";

        public static readonly string LicenseVersion = "4.6";
        #endregion

        #region properties

        public readonly string LicenseID;
        public readonly string LicenseOwner;
        public readonly DateTime ValidityDate;
        public readonly LicenseTypes LicenseType;
        public readonly string CodeA;
        public readonly string CodeB;
        public readonly string CodeC;
        public readonly DateTime ReferenceDate;

        [NonSerialized]
        private ILoggingHelper _logger;

        public readonly List<LicenseInfoModule> ModuleDetails = new List<LicenseInfoModule>();
        public readonly List<LicenseInfoFranchising> FranchisingDetails = new List<LicenseInfoFranchising>();
        public readonly List<LicenseInfoArchive> ArchiveDetails = new List<LicenseInfoArchive>();

        /// <summary>
        /// Get the details of the given module from the module details.
        /// </summary>
        /// <param name="moduleID">The ID of the module.</param>
        /// <returns>The details sought or a default instance.</returns>
        public LicenseInfoModule ModuleDetailsPerModule(string moduleID)
        {
            // Matching ignores case, unlike GetQuantityPerModule; when no module matches,
            // FirstOrDefault returns null.
            return ModuleDetails.Where(x => x.ModuleID.Equals(moduleID, StringComparison.OrdinalIgnoreCase)).FirstOrDefault();
        }

        /// <summary>
        /// Holds the sums from GetNumbers in the SortedList's key order; only the constructor fills
        /// it.
        /// </summary>
        private List<KeyValuePair<string, int>> _moduleQuantities = new List<KeyValuePair<string, int>>();
        /// <summary>
        /// Returns a new list on each call with the counts widened to int?, so callers cannot
        /// change the stored quantities through it.
        /// </summary>
        public List<KeyValuePair<string, int?>> ModuleQuantities
        {
            get
            {
                List<KeyValuePair<string, int?>> result = new List<KeyValuePair<string, int?>>();
                foreach (var keyValue in _moduleQuantities)
                {
                    result.Add(new KeyValuePair<string, int?>(keyValue.Key, keyValue.Value));
                }
                return result;
            }
        }

        /// <summary>
        /// A sum of 0, which is also what an absent admin code gives, is reported as 1.
        /// </summary>
        public int LicensedAdminNumber
        {
            get
            {
                var number = GetQuantityPerModule(ModuleCodeAdmin);
                if (number == 0)
                {
                    number = 1;
                }
                return number;
            }
        }

        public int LicensedFrontEndNumber
        {
            get { return GetQuantityPerModule(ModuleCodeFrontEnd); }
        }

        public int LicensedVendingNumber
        {
            get { return GetQuantityPerModule(ModuleCodeVending); }
        }
        public int LicensedCashLoaderNumber
        {
            get { return GetQuantityPerModule(ModuleCodeCashLoader); }
        }

        public int LicensedWirelessNumber
        {
            get { return GetQuantityPerModule(ModuleCodeWireless); }
        }

        public int LicensedKitchenMonitorNumber
        {
            get { return GetQuantityPerModule(ModuleCodeKitchenMonitor); }
        }

        public int LicensedInfoTerminalNumber
        {
            get { return GetQuantityPerModule(ModuleCodeInfoTerminal); }
        }

        public int LicensedSelfOrderingNumber
        {
            get { return GetQuantityPerModule(ModuleSelfOrdering); }
        }
        #endregion


        #region ctor

        public LicenseInfo()
        {
        }

        /// <summary>
        /// Filled in document order by GetSubLicenses; GetSublicensesPerCode sorts by start date
        /// when asked.
        /// </summary>
        private List<SubLicenseItem> subLicenses = new List<SubLicenseItem>();

        /// <summary>
        /// Builds the license information from the license data, with the module quantities valid at the reference date
        /// </summary>
        /// <param name="licenseData">The license data</param>
        /// <param name="referenceDate">The date the module quantities refer to</param>
        /// <param name="logger">The logger</param>
        public LicenseInfo(LicenseData licenseData, DateTime referenceDate, ILoggingHelper logger)
        {
            _logger = logger;
            ReferenceDate = referenceDate;

            // CompanyData must be non-null; its id and name also decide whether GetNumbers grants
            // a default admin.
            LicenseID = licenseData.CompanyData.LicenseId;
            LicenseOwner = licenseData.CompanyData.LicenseName;
            ValidityDate = licenseData.LicenseExpiryDate;
            LicenseType = licenseData.LicenseType;
            CodeA = licenseData.CodeA;
            CodeB = licenseData.CodeB;
            CodeC = licenseData.CodeC;
            // Must run before GetNumbers, which only sums the items collected here.
            GetSubLicenses(licenseData);
            GetNumbers(referenceDate);
        }

        #endregion


        /// <summary>
        /// Linear, case-sensitive scan that returns the first match; a code with no entry returns
        /// 0, so an absent module and a zero quantity look the same.
        /// </summary>
        public int GetQuantityPerModule(string moduleCode)
        {
            foreach (var keyValue in _moduleQuantities)
            {
                if (keyValue.Key == moduleCode)
                {
                    return keyValue.Value;
                }
            }
            return 0;
        }

        /// <summary>
        /// Deferred query; ItemCode values are lowercase, so callers must pass lowercase codes.
        /// Items with equal start dates keep document order because OrderBy is stable.
        /// </summary>
        public IEnumerable<SubLicenseItem> GetSublicensesPerCode(string moduleCode)
        {
            return subLicenses.Where(item => item.ItemCode == moduleCode).OrderBy(item => item.ValidityDateFrom);
        }

        /// <summary>
        /// Each item is added to the list before its children are read. A missing InternalCode or
        /// Expiry child throws, the catch logs it and ends the loop, and the items read so far stay
        /// in the list, including the partly filled one.
        /// </summary>
        private void GetSubLicenses(LicenseData licenseData)
        {
            if (licenseData != null)
            {
                if (!string.IsNullOrWhiteSpace(licenseData.LicenseDataXml))
                {
                    XmlDocument doc = new XmlDocument();
                    try
                    {
                        doc.LoadXml(licenseData.LicenseDataXml);
                        if (doc.DocumentElement.Name == "Licence")
                        {
                            foreach (var node in doc.DocumentElement.SelectNodes("SubLicence/Item"))
                            {
                                if (node is XmlElement element)
                                {
                                    var sublicense = new SubLicenseItem();
                                    subLicenses.Add(sublicense);
                                    sublicense.ItemCode = element["InternalCode"].InnerText.ToLower();

                                    // An Expiry that does not parse leaves ValidityDateTo at
                                    // DateTime.MinValue, so the item is not counted for any later
                                    // reference date.
                                    if (ToDateTime(element["Expiry"].InnerText) is DateTime exportd)
                                    {
                                        sublicense.ValidityDateTo = exportd;
                                    }

                                    // Start is optional; without it, ValidityDateFrom stays
                                    // DateTime.MinValue and the item counts as valid from the
                                    // earliest date.
                                    if (element["Start"] != null)
                                    {
                                        if (ToDateTime(element["Start"].InnerText) is DateTime date)
                                        {
                                            sublicense.ValidityDateFrom = date;
                                        }
                                    }

                                    // The first present of FreeQty, DemoQty and ActiveQty supplies
                                    // the quantity, so DemoQty 5 with ActiveQty 10 and no FreeQty
                                    // gives 5; the cast from decimal to int drops any fraction.
                                    if ((element["FreeQty"] ?? element["DemoQty"] ?? element["ActiveQty"]) is XmlElement q)
                                    {
                                        sublicense.Quantity = (int)SafeConvert.ToDecimal(q.InnerText);
                                    }
                                }

                            }
                        }
                    }
                    catch (Exception exc)
                    {
                        _logger.LogException(exc);
                    }
                }
            }
        }

        /// <summary>
        /// Accepts only that exact pattern, with no fraction or offset; the value is read as UTC
        /// and, without AdjustToUniversal, returned as local time. Any other text, including null,
        /// gives null.
        /// </summary>
        DateTime? ToDateTime(string s)
        {
            if (DateTime.TryParseExact(s, "yyyy-MM-ddTHH:mm:ss", CultureInfo.InvariantCulture, DateTimeStyles.AssumeUniversal, out var dt))
            {
                return dt;
            }
            return null;
        }


        /// <summary>
        /// Only the item dates are cut to midnight, not the reference date. A reference time on the
        /// expiry day is therefore later than ValidityDateTo.Date and drops the item, while the
        /// start day counts from midnight.
        /// </summary>
        private void GetNumbers(DateTime referenceDate)
        {
            SortedList<string, int> q = new SortedList<string, int>();
            foreach (var item in subLicenses)
            {
                if (referenceDate >= item.ValidityDateFrom.Date)
                {
                    if (referenceDate <= item.ValidityDateTo.Date)
                    {
                        if (q.ContainsKey(item.ItemCode))
                        {
                            // Example: two frontend items of 3 and 2, both valid at the reference
                            // date, give frontend 5.
                            q[item.ItemCode] = q[item.ItemCode] + item.Quantity;
                        }
                        else
                        {
                            q.Add(item.ItemCode, item.Quantity);
                        }
                    }
                }
            }



            // With no sub-licenses and a blank id and owner, one admin is granted; the list is
            // necessarily empty at this point, so Add cannot hit a duplicate key.
            if (subLicenses.Count == 0 && string.IsNullOrWhiteSpace(LicenseID) && string.IsNullOrWhiteSpace(LicenseOwner))
            {
                q.Add(LicenseInfo.ModuleCodeAdmin, 1);
            }
            foreach (var kv in q)
            {
                // Entries are copied in the order of the default string comparer used by the
                // SortedList.
                _moduleQuantities.Add(kv);
            }
        }
    }

    /// <summary>
    /// Readonly fields set only by the full constructor; the parameterless constructor leaves them
    /// null or zero.
    /// </summary>
    [Serializable]
    public class LicenseInfoArchive
    {
        public readonly int ID;
        public readonly DateTime ArchivedTimestamp;
        public readonly string CodeA;
        public readonly string CodeB;
        public readonly string CodeC;

        public LicenseInfoArchive()
        {
        }

        public LicenseInfoArchive(int id, DateTime archivedTimestamp, string codeA, string codeB, string codeC)
        {
            ID = id;
            ArchivedTimestamp = archivedTimestamp;
            CodeA = codeA;
            CodeB = codeB;
            CodeC = codeC;
        }
    }

    [Serializable]
    public class LicenseInfoFranchising
    {
        public readonly int ID;
        public readonly string FranchiseeIdentifier;
        public readonly int AdminNum;

        public LicenseInfoFranchising()
        {
        }

        public LicenseInfoFranchising(int id, string franchiseeId, int adminNum)
        {
            ID = id;
            FranchiseeIdentifier = franchiseeId;
            AdminNum = adminNum;
        }
    }

    [Serializable]
    public class LicenseInfoModule
    {
        public readonly int ID;
        public readonly string ModuleID;
        public readonly string ModuleDescription;
        public readonly bool IsGlobal;
        public readonly LicenseModes LicenseMode;
        public readonly string TillFilter;
        public readonly bool GlobalActive;
        public readonly int LicensedCount;
        public readonly bool ShowExtraNumber;
        public readonly int ExtraNumber;

        public readonly List<LicenseInfoModuleTill> TillDetails = new List<LicenseInfoModuleTill>();
        public readonly List<LicenseInfoModuleShop> ShopDetails = new List<LicenseInfoModuleShop>();

        public LicenseInfoModule()
        {
        }

        /// <summary>
        /// The module's quantity comes from licenseInfo by exact ModuleID. A global module is
        /// active when the quantity is above 0; otherwise the quantity goes to ExtraNumber or
        /// LicensedCount, depending on ShowExtraNumber. Tills and shops are then copied up to that
        /// limit and the rest are skipped, so LicensedCount 2 with four tills keeps the first two,
        /// while an active global module keeps them all.
        /// </summary>
        public LicenseInfoModule(int id
                               , string moduleId
                               , string moduleDescription
                               , bool isGlobal
                               , bool showExtraNumber
                               , LicenseModes licenseMode
                               , string tillFilter
                               , LicenseInfo licenseInfo
                               , IEnumerable<(int ID, int LicenseDetailID, int TillID)> detailPerTills
                               , IEnumerable<(int ID, int LicenseDetailID, int ShopID)> detailPerShops)
        {
            ID = id;
            ModuleID = moduleId;
            ModuleDescription = moduleDescription;
            IsGlobal = isGlobal;
            ShowExtraNumber = showExtraNumber;
            LicenseMode = licenseMode;
            TillFilter = tillFilter;
            if (IsGlobal)
            {
                GlobalActive = licenseInfo.GetQuantityPerModule(ModuleID) > 0;
            }
            else
            {
                if (ShowExtraNumber)
                {
                    this.ExtraNumber = licenseInfo.GetQuantityPerModule(ModuleID);
                }
                else
                {
                    LicensedCount = licenseInfo.GetQuantityPerModule(ModuleID);
                }
            }

            foreach (var (iD, licenseDetailID, tillID) in detailPerTills)
            {
                if (!GlobalActive)
                {
                    // For an inactive global module both counts are 0, so no till or shop is kept.
                    if (TillDetails.Count >= (ShowExtraNumber ? ExtraNumber : LicensedCount))
                    {
                        continue;
                    }
                }
                TillDetails.Add(new LicenseInfoModuleTill(iD, licenseDetailID, tillID));
            }

            foreach (var (iD, licenseDetailID, shopID) in detailPerShops)
            {
                if (!GlobalActive)
                {
                    if (ShopDetails.Count >= (ShowExtraNumber ? ExtraNumber : LicensedCount))
                    {
                        continue;
                    }
                }
                ShopDetails.Add(new LicenseInfoModuleShop(iD, licenseDetailID, shopID));
            }
        }
    }

    /// <summary>
    /// Unlike the other holders, these fields are public and writable after construction.
    /// </summary>
    [Serializable]
    public class LicenseInfoModuleShop
    {
        public int ID;
        public int LicenseDetailID;
        public int ShopID;

        public LicenseInfoModuleShop()
        {
        }

        public LicenseInfoModuleShop(int id, int licenseDetailId, int shopId)
        {
            ID = id;
            LicenseDetailID = licenseDetailId;
            ShopID = shopId;
        }
    }

    [Serializable]
    public class LicenseInfoModuleTill
    {
        public int ID;
        public int LicenseDetailID;
        public int TillID;

        public LicenseInfoModuleTill()
        {
        }

        public LicenseInfoModuleTill(int id, int licenseDetailId, int tillId)
        {
            ID = id;
            LicenseDetailID = licenseDetailId;
            TillID = tillId;
        }
    }
}
