using System;
using System.ComponentModel;
using System.Management;
using System.Runtime.InteropServices;

namespace QUAVORIX.Win32Api
{
    /// <summary>
    /// Native calls shared by the device drivers: the text of the last Win32 error and the
    /// hardware I/O ports of the drawer boards (through the port driver PortIO.dll).
    /// </summary>
    public static class Win32
    {
        /// <summary>
        /// Text of the last error set by a native call, with its code, e.g. "(2) File not found".
        /// </summary>
        public static string FormatMessage()
        {
            int error = Marshal.GetLastWin32Error();
            return string.Format("({0}) {1}", error, new Win32Exception(error).Message);
        }

        /// <summary>Reads one byte from hardware port <paramref name="port"/>.</summary>
        [DllImport("PortIO.dll", EntryPoint = "PortInp")]
        public static extern byte PortInp(int port);

        /// <summary>Writes one byte to hardware port <paramref name="port"/>.</summary>
        [DllImport("PortIO.dll", EntryPoint = "PortOutp")]
        public static extern void PortOutp(int port, byte value);

        /// <summary>
        /// The first non-empty value of the property over the instances of the WMI class, trimmed;
        /// empty when there is none or WMI cannot be asked (as on a system without it).
        /// </summary>
        public static string GetWMIProperty(string wmiClass, string propertyName)
        {
            try
            {
                using (ManagementClass managementClass = new ManagementClass(wmiClass))
                {
                    foreach (ManagementBaseObject instance in managementClass.GetInstances())
                    {
                        string value = instance[propertyName]?.ToString().Trim() ?? "";
                        if (value != "")
                            return value;
                    }
                }
            }
            catch (Exception)
            {
            }
            return "";
        }

        [StructLayout(LayoutKind.Sequential)]
        private struct SystemTime
        {
            public ushort Year, Month, DayOfWeek, Day, Hour, Minute, Second, Milliseconds;
        }

        [DllImport("kernel32.dll", SetLastError = true)]
        private static extern bool SetLocalTime(ref SystemTime time);

        /// <summary>
        /// Sets the computer's local date and time; 0 when done, else the last kernel error.
        /// </summary>
        public static uint SetDateTime(DateTime date)
        {
            var time = new SystemTime { Year = (ushort)date.Year, Month = (ushort)date.Month, DayOfWeek = (ushort)date.DayOfWeek, Day = (ushort)date.Day,
                Hour = (ushort)date.Hour, Minute = (ushort)date.Minute, Second = (ushort)date.Second, Milliseconds = (ushort)date.Millisecond };
            return SetLocalTime(ref time) ? 0 : (uint)Marshal.GetLastWin32Error();
        }

        /// <summary>
        /// Sets the computer's time zone with tzutil.exe; gives its exit status (0 when done).
        /// </summary>
        public static int SetTimeZone(string timeZoneId)
        {
            var info = new System.Diagnostics.ProcessStartInfo("tzutil.exe", "/s \"" + timeZoneId + "\"") { UseShellExecute = false, CreateNoWindow = true };
            using (var process = System.Diagnostics.Process.Start(info))
            {
                process.WaitForExit();
                return process.ExitCode;
            }
        }

        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        private struct RasDialParams
        {
            public int Size;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 257)] public string EntryName;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 129)] public string PhoneNumber;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 129)] public string CallbackNumber;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 257)] public string UserName;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 257)] public string Password;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 16)] public string Domain;
            public int SubEntry;
            public IntPtr CallbackId;
        }

        [DllImport("rasapi32.dll", CharSet = CharSet.Unicode, EntryPoint = "RasDialW")]
        private static extern int RasDial(IntPtr extensions, string phonebook, ref RasDialParams parameters, int notifierType, IntPtr notifier, out IntPtr connection);

        [DllImport("rasapi32.dll", CharSet = CharSet.Unicode, EntryPoint = "RasGetErrorStringW")]
        private static extern int RasGetErrorString(int error, System.Text.StringBuilder text, int size);

        [DllImport("rasapi32.dll", EntryPoint = "RasHangUpW")]
        private static extern int RasHangUpNative(IntPtr connection);

        /// <summary>
        /// Dials the phone-book entry (the number, when given, replaces the entry's one) and waits
        /// until connected. Gives the connection handle, or IntPtr.Zero with the error text.
        /// </summary>
        public static IntPtr RasDial(string entryName, string phoneNumber, string userName, out string errorMessage)
        {
            var parameters = new RasDialParams { EntryName = entryName ?? "", PhoneNumber = phoneNumber ?? "", CallbackNumber = "", UserName = userName ?? "", Password = "", Domain = "" };
            parameters.Size = Marshal.SizeOf(typeof(RasDialParams));
            errorMessage = string.Empty;
            int error = RasDial(IntPtr.Zero, null, ref parameters, 0, IntPtr.Zero, out IntPtr connection);
            if (error == 0)
                return connection;
            var text = new System.Text.StringBuilder(512);
            errorMessage = RasGetErrorString(error, text, text.Capacity) == 0 ? text.ToString() : error.ToString();
            if (connection != IntPtr.Zero)
                RasHangUpNative(connection);
            return IntPtr.Zero;
        }

        /// <summary>
        /// The computer's own IP addresses as read by the last Initialize (empty before).
        /// </summary>
        public static System.Net.IPAddress[] LastIpAddressChecks { get; private set; } = new System.Net.IPAddress[0];

        /// <summary>
        /// Reads the computer's own IP addresses into LastIpAddressChecks; none when the host name
        /// cannot be resolved.
        /// </summary>
        public static void Initialize()
        {
            try
            {
                LastIpAddressChecks = System.Net.Dns.GetHostAddresses(System.Net.Dns.GetHostName());
            }
            catch (Exception)
            {
                LastIpAddressChecks = new System.Net.IPAddress[0];
            }
        }

        /// <summary>Turns the computer off at once (shutdown.exe /s).</summary>
        public static void Shutdown()
        {
            RunShutdown("/s /f /t 0");
        }

        /// <summary>Restarts the computer at once (shutdown.exe /r).</summary>
        public static void Reboot()
        {
            RunShutdown("/r /f /t 0");
        }

        private static void RunShutdown(string arguments)
        {
            var info = new System.Diagnostics.ProcessStartInfo("shutdown.exe", arguments) { UseShellExecute = false, CreateNoWindow = true };
            System.Diagnostics.Process.Start(info)?.Dispose();
        }

        /// <summary>Ends the dial-up connection RasDial gave.</summary>
        public static void RasHangUp(IntPtr connection)
        {
            RasHangUpNative(connection);
        }
    }
}
