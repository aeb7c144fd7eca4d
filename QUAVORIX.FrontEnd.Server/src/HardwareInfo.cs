using System;
using System.Linq;
using System.Net.NetworkInformation;
using System.Security.Cryptography;
using System.Text;
using QUAVORIX.DbHelper;

namespace QUAVORIX.FrontEnd.Server
{
    /// <summary>
    /// Identifies the installation a licence is bound to (code B): the server machine together with
    /// the database an alias points to, and the device a till runs on.
    /// </summary>
    public class HardwareInfo
    {
        /// <summary>
        /// Text naming this machine and the database of the alias as the alias file resolves it.
        /// </summary>
        public string GetMachineIdentifier(string dbAlias, string dbAliasesFilename)
        {
            DbAccess.GetAliasData(dbAlias, out string dbServerName, out string dbUserName, out ProviderType dbType);
            return string.Join("|", Environment.MachineName.ToUpperInvariant(), (dbAlias ?? "").ToUpperInvariant(),
                dbServerName, dbUserName, dbType.ToString());
        }

        /// <summary>
        /// SHA-256 of the text, its first 10 bytes as five groups of four hex digits, e.g.
        /// "1A2B-3C4D-5E6F-7A8B-9C0D".
        /// </summary>
        public string GetHashValue(string text)
        {
            byte[] hash;
            using (SHA256 sha = SHA256.Create())
            {
                hash = sha.ComputeHash(Encoding.UTF8.GetBytes(text ?? ""));
            }
            return string.Join("-", Enumerable.Range(0, 5).Select(i => hash[2 * i].ToString("X2") + hash[2 * i + 1].ToString("X2")));
        }

        /// <summary>
        /// Machine name and the hardware address of the first network interface that has one.
        /// </summary>
        public static string GetDeviceIdentifier()
        {
            string address = "";
            try
            {
                address = NetworkInterface.GetAllNetworkInterfaces()
                    .Where(n => n.NetworkInterfaceType != NetworkInterfaceType.Loopback)
                    .Select(n => n.GetPhysicalAddress().ToString())
                    .Where(a => a.Length > 0 && a.Trim('0').Length > 0)
                    .OrderBy(a => a, StringComparer.Ordinal)
                    .FirstOrDefault() ?? "";
            }
            catch (NetworkInformationException)
            {
            }
            return Environment.MachineName.ToUpperInvariant() + "-" + address;
        }
    }
}
