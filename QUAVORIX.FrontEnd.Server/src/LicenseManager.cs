using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Security.Cryptography;
using System.Text;

namespace QUAVORIX.FrontEnd.Server
{
    /// <summary>
    /// The server's own licence helpers: workstation leases of the Admin, the check code of the
    /// temporary licence record, beta keys and the ZMENU licence data. No key ships with this
    /// build, so nothing signed by the maker verifies here.
    /// </summary>
    public static class LicenseManager
    {
        /// <summary>
        /// Leases of the Admin workstations, kept in memory per database alias.
        /// </summary>
        public static ILeaseStorage Lease = new MemoryLeaseStorage();

        [Serializable]
        public class TemporaryLicenseInfoData
        {
            public string CodeB;
            public DateTime ValidityDate;
            public bool LicenseValid;
            public string CheckCode;
        }

        /// <summary>
        /// The check code stored with the temporary licence record: a hash over code B, the
        /// timestamp (to the second) and the validity flag, so a changed field no longer matches.
        /// </summary>
        public static string GetTemporaryLicenseCode(TemporaryLicenseInfoData data)
        {
            return Hash("TMP|" + data.CodeB + "|" + data.ValidityDate.ToString("yyyyMMddHHmmss") + "|" + (data.LicenseValid ? "1" : "0"));
        }

        public static bool CheckTemporaryLicenseRecord(TemporaryLicenseInfoData data)
        {
            return !string.IsNullOrEmpty(data.CheckCode) && data.CheckCode == GetTemporaryLicenseCode(data);
        }

        /// <summary>
        /// A beta key is signed by the maker for one client; no beta public key ships with this
        /// build, so no beta key is accepted.
        /// </summary>
        public static bool VerifyBetaKey(string betaKeyText, string clientID)
        {
            return false;
        }

        /// <summary>
        /// Check code of the demo licence numerator n.
        /// </summary>
        public static string GetDemoLicenseNumeratorCheck(int n)
        {
            return Hash("DEMO|" + n).Substring(0, 8);
        }

        private static string Hash(string text)
        {
            using (SHA256 sha = SHA256.Create())
            {
                return Convert.ToBase64String(sha.ComputeHash(Encoding.UTF8.GetBytes(text)));
            }
        }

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
            GenericError,
            Valid = LicenseOK
        }

        [Serializable]
        public struct ZMenuLicenseModuleData
        {
            public string ModuleID;
            public int ModuleQuantity;
        }

        /// <summary>
        /// A ZMENU licence as stored in ad_zmenu_license and ad_zmenu_modules.
        /// </summary>
        [Serializable]
        public class ZMenuLicenseData
        {
            /// <summary>
            /// The modules of which a licence holds one: its edition.
            /// </summary>
            private static readonly string[] MainModules = { "ZMENUT1", "ZMENUT3", "ZMENUT5", "ZMENUBAR", "ZRETAILT1" };

            public string CustomerName;
            public string CustomerReference;
            public DateTime ExpirationDate;
            public string CodeA;
            public string CodeB;
            public string CodeC;
            public ZMenuLicenseModuleData[] Modules = new ZMenuLicenseModuleData[0];

            /// <summary>
            /// The edition module with a quantity above zero, in upper case; null when there is none.
            /// </summary>
            public string MainModule
            {
                get
                {
                    return (Modules ?? new ZMenuLicenseModuleData[0])
                        .Where(m => m.ModuleQuantity > 0 && m.ModuleID != null && MainModules.Contains(m.ModuleID.ToUpper()))
                        .Select(m => m.ModuleID.ToUpper())
                        .FirstOrDefault();
                }
            }
        }

        /// <summary>
        /// Leases that lapse when not renewed within LeaseDuration; at most maxUsers per alias.
        /// </summary>
        private class MemoryLeaseStorage : ILeaseStorage
        {
            private static readonly TimeSpan LeaseDuration = TimeSpan.FromMinutes(5);
            private readonly Dictionary<string, List<LeaseInfo>> _leases = new Dictionary<string, List<LeaseInfo>>(StringComparer.OrdinalIgnoreCase);

            private List<LeaseInfo> GetLeases(string dbAlias)
            {
                if (!_leases.TryGetValue(dbAlias ?? "", out var leases))
                    _leases[dbAlias ?? ""] = leases = new List<LeaseInfo>();
                leases.RemoveAll(l => l.SessionEnded || l.LastUsageDate + LeaseDuration < DateTime.Now);
                return leases;
            }

            public bool RenewLease(string dbAlias, string computerID, string computerName, string userName, bool sessionEnded,
                out string leaseUsername, out string leaseComputer, out DateTime leaseExpiration, int maxUsers)
            {
                lock (_leases)
                {
                    List<LeaseInfo> leases = GetLeases(dbAlias);
                    LeaseInfo lease = leases.FirstOrDefault(l => l.ComputerID == computerID);
                    if (sessionEnded)
                    {
                        if (lease != null)
                            leases.Remove(lease);
                        leaseUsername = userName;
                        leaseComputer = computerName;
                        leaseExpiration = DateTime.UtcNow;
                        return true;
                    }
                    if (lease == null && leases.Count < maxUsers)
                        leases.Add(lease = new LeaseInfo(computerID, computerName, userName));
                    if (lease != null)
                    {
                        lease.ComputerName = computerName;
                        lease.UserName = userName;
                        lease.LastUsageDate = DateTime.Now;
                    }
                    // Refused: the holder whose lease lapses first is named.
                    LeaseInfo shown = lease ?? leases.OrderBy(l => l.LastUsageDate).FirstOrDefault();
                    leaseUsername = shown?.UserName ?? "";
                    leaseComputer = shown?.ComputerName ?? "";
                    leaseExpiration = shown == null ? DateTime.UtcNow : (shown.LastUsageDate + LeaseDuration).ToUniversalTime();
                    return lease != null;
                }
            }

            public void RemoveLease(string dbAlias, string computerID)
            {
                lock (_leases)
                {
                    GetLeases(dbAlias).RemoveAll(l => l.ComputerID == computerID);
                }
            }

            public DataTable GetLeaseInfo(string dbAlias)
            {
                var table = new DataTable("leases");
                table.Columns.Add("computer_id", typeof(string));
                table.Columns.Add("computer_name", typeof(string));
                table.Columns.Add("user_name", typeof(string));
                table.Columns.Add("session_start", typeof(DateTime));
                table.Columns.Add("last_usage", typeof(DateTime));
                table.Columns.Add("lease_expiration", typeof(DateTime)); // shown by the tills status form
                lock (_leases)
                {
                    foreach (LeaseInfo lease in GetLeases(dbAlias))
                        table.Rows.Add(lease.ComputerID, lease.ComputerName, lease.UserName, lease.SessionStart, lease.LastUsageDate, lease.LastUsageDate + LeaseDuration);
                }
                return table;
            }
        }
    }
}
