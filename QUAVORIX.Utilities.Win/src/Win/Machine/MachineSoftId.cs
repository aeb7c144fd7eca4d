/*
 * Builds a per-machine fingerprint from WMI hardware data. During type initialization it opens one
 * enumerator per WMI class and keeps the first instance of each. For processors it keeps every
 * Win32_Processor instance. A field is left null where WMI fails or returns nothing. Most
 * properties read one value from those stored objects and put "Unknown" in place of a missing
 * object, a missing property or an error. MachineId joins six such values and hashes them with
 * MD5. PublicKey uses that id as the name of an RSA key container and hashes the exported public
 * key.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Management;
using System.Net.NetworkInformation;
using System.Security.Cryptography;
using System.Text;
using QUAVORIX.Core.Debug;
using QUAVORIX.Serialization.XMLs;

namespace QUAVORIX.Utilities.Win.Machine
{
    /// <summary>
    /// Every member is static, so the WMI data is captured once per application domain, and later
    /// hardware changes are not seen until the process restarts.
    /// </summary>
    public class MachineSoftId
    {
        /// <summary>
        /// Substituted for any value that cannot be read; inside CalculateId it is hashed as
        /// literal text like any real value.
        /// </summary>
        private const string Unknown = "Unknown";
        /// <summary>
        /// These enumerator fields must stay declared above the ...Obj fields. Static field
        /// initializers run in textual order, and those fields call MoveNext on these. If these
        /// were moved below, those fields would find null and every object would stay null.
        /// </summary>
        private static readonly ManagementObjectCollection.ManagementObjectEnumerator Win32Csp = GetInstances("Win32_ComputerSystemProduct");
        private static readonly ManagementObjectCollection.ManagementObjectEnumerator Win32Os = GetInstances("Win32_OperatingSystem");
        private static readonly ManagementObjectCollection.ManagementObjectEnumerator Win32SBios = GetInstances("Win32_SystemBIOS");
        private static readonly ManagementObjectCollection.ManagementObjectEnumerator Win32Bios = GetInstances("Win32_BIOS");
        private static readonly ManagementObjectCollection.ManagementObjectEnumerator Win32Bb = GetInstances("Win32_BaseBoard");
        private static readonly ManagementObjectCollection.ManagementObjectEnumerator Win32Cpu = GetInstances("WIN32_Processor");

        /// <summary>
        /// The instances of a WMI class, or null where WMI is not at hand (Mono has no WMI and throws);
        /// the failure is traced and every reader then falls back to "Unknown".
        /// </summary>
        private static ManagementObjectCollection.ManagementObjectEnumerator GetInstances(string wmiClass)
        {
            try
            {
                return new ManagementClass(wmiClass).GetInstances().GetEnumerator();
            }
            catch (Exception)
            {
                Trace.Trc("Unable to read " + wmiClass);
                return null;
            }
        }

        /// <summary>
        /// Filled by the static constructor, which runs only after every field initializer; it
        /// stays empty if the processor query failed.
        /// </summary>
        private static readonly List<ManagementBaseObject> Win32CpuObj = new List<ManagementBaseObject>();
        /// <summary>
        /// Only the first instance is kept. When the enumerator is null or yields nothing, the
        /// field reads its own value, which is still null at this point, so it stays null and
        /// readers return Unknown.
        /// </summary>
        private static readonly ManagementBaseObject Win32CspObj = Win32Csp != null && Win32Csp.MoveNext() ? Win32Csp.Current : Win32CspObj;
        private static readonly ManagementBaseObject Win32OsObj = Win32Os != null && Win32Os.MoveNext() ? Win32Os.Current : Win32OsObj;
        private static readonly ManagementBaseObject Win32SBiosObj = Win32SBios != null && Win32SBios.MoveNext() ? Win32SBios.Current : Win32SBiosObj;
        private static readonly ManagementBaseObject Win32BiosObj = Win32Bios != null && Win32Bios.MoveNext() ? Win32Bios.Current : Win32BiosObj;
        private static readonly ManagementBaseObject Win32BbObj = Win32Bb != null && Win32Bb.MoveNext() ? Win32Bb.Current : Win32BbObj;

        /// <summary>
        /// A null Win32Cpu makes the first MoveNext throw, and the catch traces it; processors
        /// added before a failure remain in the list.
        /// </summary>
        static MachineSoftId()
        {
            try
            {
                while (Win32Cpu.MoveNext())
                {
                    Win32CpuObj.Add(Win32Cpu.Current);
                }
            }
            catch (Exception)
            {
                Trace.Trc("Unable to find ProcessorId");
                Win32CpuObj = Win32CpuObj ?? new List<ManagementBaseObject>();
            }
        }

        /// <summary>
        /// Nothing is cached: each read runs CalculateId again, rereading the stored objects,
        /// tracing each value and hashing anew.
        /// </summary>
        public static string MachineId
        {
            get { return CalculateId(); }
        }

        public static string UUID
        {
            get
            {
                string uuid = Unknown;
                try
                {
                    // A null object or a null property value keeps Unknown; a property name the
                    // object lacks makes the indexer throw, and the catch keeps Unknown as well.
                    uuid = Win32CspObj?["UUID"]?.ToString() ?? uuid;
                }
                catch (Exception)
                {
                    Trace.Trc("Unable to find uuid");
                }

                return uuid;
            }
        }

        public static string IdentifyingNumber
        {
            get
            {
                string identifyingNumber = Unknown;
                try
                {
                    identifyingNumber = Win32CspObj?["IdentifyingNumber"]?.ToString() ?? identifyingNumber;
                }
                catch (Exception)
                {
                    Trace.Trc("Unable to find identifyingNumber");
                }

                return identifyingNumber;
            }
        }

        public static string OsSerialNumber
        {
            get
            {
                string osSerialNumber = Unknown;

                try
                {
                    osSerialNumber = Win32BiosObj?["SerialNumber"]?.ToString() ?? osSerialNumber;
                }
                catch (Exception)
                {
                    Trace.Trc("Unable to find biosSerialNumber");
                }

                return osSerialNumber;
            }
        }

        public static string BiosSerialNumber
        {
            get
            {
                string biosSerialNumber = Unknown;

                try
                {
                    biosSerialNumber = Win32BiosObj?["SerialNumber"]?.ToString() ?? biosSerialNumber;
                }
                catch (Exception)
                {
                    Trace.Trc("Unable to find biosSerialNumber");
                }

                return biosSerialNumber;
            }
        }

        public static string BaseBoardSerialNumber
        {
            get
            {
                string baseBoardSerialNumber = Unknown;

                try
                {
                    baseBoardSerialNumber = Win32BbObj?["SerialNumber"]?.ToString() ?? baseBoardSerialNumber;
                }
                catch (Exception)
                {
                    Trace.Trc("Unable to find baseBoardSerialNumber");
                }

                return baseBoardSerialNumber;
            }
        }

        public static string CpuSerialNumber
        {
            get
            {
                try
                {
                    // One ProcessorId per processor, in enumeration order, joined by a bar: two
                    // processors give "id1|id2". A null ProcessorId throws on ToString, and the
                    // whole property then becomes Unknown.
                    var cpuId = string.Join("|", Win32CpuObj.Select(x => x["ProcessorId"].ToString()).ToArray());

                    // The 20-byte SHA1 digest is written as 40 lowercase hex characters, so the
                    // raw ProcessorIds never leave this property.
                    var hash = SHA1.Create().ComputeHash(System.Text.Encoding.UTF8.GetBytes(cpuId));

                    var hashString = hash.ToList().Select(x => x.ToString("x2")).ToArray();
                    Trace.Trc($"Value {"CpuSerialNumber",-20}:{string.Join("",hashString)}");

                    return string.Join("", hashString);
                }
                catch (Exception)
                {
                    Trace.Trc("Unable to find CpuSerialNumber");
                }

                return Unknown;
            }
        }

        public static string HostName
        {
            get
            {
                return Environment.MachineName;
            }
        }

        public static string Domain
        {
            get
            {
                try
                {
                    // Whatever DomainName holds is returned as it is; only an exception leads to
                    // Unknown.
                    var domainName = IPGlobalProperties.GetIPGlobalProperties().DomainName;
                    Trace.Trc($"Value {"Domain",-20}:{domainName}");

                    return domainName;
                }
                catch (Exception)
                {
                    Trace.Trc("Unable to find Domain");
                }

                return Unknown;
            }
        }

        public static string PublicKey
        {
            get
            {
                return GetMd5PublicKey();
            }
        }

        public static string Location
        {
            get
            {
                return GetForestLocation();
            }
        }

        /// <summary>
        /// Returns the host name reported by IPGlobalProperties, the same source that Domain reads
        /// its domain name from.
        /// </summary>
        private static string GetForestLocation()
        {
            try
            {
                var hostname = IPGlobalProperties.GetIPGlobalProperties().HostName;

                Trace.Trc($"Value {"GetForestLocation",-20}:{hostname}");

                return hostname;
            }
            catch (Exception)
            {
                Trace.Trc("Unable to find GetForestLocation");
            }

            return Unknown;
        }

        private static string CalculateId()
        {
            var uuid = Unknown;
            var identifyingNumber = Unknown;
            var osSerialNumber = Unknown;
            var biosSerialNumber = Unknown;
            var baseBoardSerialNumber = Unknown;

            // Each value is read in its own try, so one failure leaves just that part as Unknown
            // while the others still count.
            try
            {
                uuid = Win32CspObj?["UUID"]?.ToString() ?? uuid;
                Trace.Trc($"Value {"uuid",-20}:{uuid}");
            }
            catch (Exception)
            {
                Trace.Trc("Unable to find uuid");
            }

            try
            {
                identifyingNumber = Win32CspObj?["IdentifyingNumber"]?.ToString() ?? identifyingNumber;
                Trace.Trc($"Value {"identifyingNumber",-20}:{identifyingNumber}");
            }
            catch (Exception)
            {
                Trace.Trc("Unable to find identifyingNumber");
            }

            try
            {
                osSerialNumber = Win32OsObj?["SerialNumber"]?.ToString() ?? osSerialNumber;
                Trace.Trc($"Value {"osSerialNumber",-20}:{osSerialNumber}");
            }
            catch (Exception)
            {
                Trace.Trc("Unable to find osSerialNumber");
            }

            try
            {
                biosSerialNumber = Win32BiosObj?["SerialNumber"]?.ToString() ?? biosSerialNumber;
                Trace.Trc($"Value {"biosSerialNumber",-20}:{biosSerialNumber}");
            }
            catch (Exception)
            {
                Trace.Trc("Unable to find biosSerialNumber");
            }

            try
            {
                baseBoardSerialNumber = Win32BbObj?["SerialNumber"]?.ToString() ?? baseBoardSerialNumber;
                Trace.Trc($"Value {"baseBoardSerialNumber",-20}:{baseBoardSerialNumber}");
            }
            catch (Exception)
            {
                Trace.Trc("Unable to find baseBoardSerialNumber");
            }

            // The order of the parts and the lack of separators are part of the id: reordering,
            // adding or removing a part changes the MachineId of every machine. The CPU part is
            // CpuSerialNumber's 40-character SHA1 hex, or Unknown.
            return CreateMD5(uuid + identifyingNumber + osSerialNumber + biosSerialNumber + baseBoardSerialNumber + CpuSerialNumber);
        }

        /// <summary>
        /// The 16-byte digest yields 32 lowercase hex characters. The x2 format pads each byte to
        /// two digits, so 0x0A becomes "0a" and the length never varies.
        /// </summary>
        private static string CreateMD5(string input)
        {
            // Use input string to calculate MD5 hash
            using (MD5 md5 = MD5.Create())
            {
                byte[] inputBytes = System.Text.Encoding.UTF8.GetBytes(input);
                byte[] hashBytes = md5.ComputeHash(inputBytes);

                // Convert the byte array to hexadecimal string
                StringBuilder sb = new StringBuilder();
                foreach (byte t in hashBytes)
                {
                    sb.Append(t.ToString("x2"));
                }
                return sb.ToString();
            }
        }

        /// <summary>
        /// A named container makes RSACryptoServiceProvider load the key pair already stored under
        /// that name, or create and persist a new one. This result therefore stays the same only
        /// while MachineId and that stored container do.
        /// </summary>
        private static string GetMd5PublicKey()
        {
            try
            {
                // Passing false exports only the public part, the modulus and exponent, which
                // ToStringXML turns into the text that is hashed.
                var publicKey = new RSACryptoServiceProvider(new CspParameters { KeyContainerName = MachineId }).ExportParameters(false);

                return CreateMD5(publicKey.ToStringXML());
            }
            catch (Exception ex)
            {
                Trace.LogException(ex);
                // Unlike the other readers, a failure here yields null, not Unknown.
                return null;
            }
        }
    }
}
