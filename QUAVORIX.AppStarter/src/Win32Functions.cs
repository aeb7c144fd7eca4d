using System;
using System.Management;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Text;

namespace QUAVORIX.AppStarter
{
    /// <summary>
    /// The Windows calls the AppStarter makes. Where the system has no such call (Mono on Linux)
    /// they fail the way they fail on Windows: the process checks throw and are caught by their
    /// caller, and Reboot traces the error and returns.
    /// </summary>
    internal static class Win32Functions
    {
        private const uint PROCESS_QUERY_LIMITED_INFORMATION = 0x1000;

        [DllImport("kernel32.dll")]
        public static extern uint GetCurrentProcessId();

        [DllImport("kernel32.dll", SetLastError = true)]
        public static extern bool ProcessIdToSessionId(uint dwProcessId, out uint pSessionId);

        [DllImport("kernel32.dll", SetLastError = true)]
        private static extern IntPtr OpenProcess(uint dwDesiredAccess, bool bInheritHandle, int dwProcessId);

        [DllImport("kernel32.dll", SetLastError = true, CharSet = CharSet.Unicode)]
        private static extern bool QueryFullProcessImageName(IntPtr hProcess, int dwFlags, StringBuilder lpExeName, ref int lpdwSize);

        [DllImport("kernel32.dll", SetLastError = true)]
        private static extern bool CloseHandle(IntPtr hObject);

        /// <summary>
        /// The full path of the process's image file; empty when the process cannot be opened.
        /// </summary>
        public static string GetProcessFilePath(int processId)
        {
            IntPtr handle = OpenProcess(PROCESS_QUERY_LIMITED_INFORMATION, false, processId);
            if (handle == IntPtr.Zero)
                return "";
            try
            {
                var path = new StringBuilder(1024);
                int size = path.Capacity;
                return QueryFullProcessImageName(handle, 0, path, ref size) ? path.ToString(0, size) : "";
            }
            finally
            {
                CloseHandle(handle);
            }
        }

        /// <summary>
        /// Restarts the machine (forced reboot through WMI, with the shutdown privilege enabled).
        /// </summary>
        public static void Reboot()
        {
            Trace.Log("Rebooting the system.");
            try
            {
                RebootThroughWmi();
            }
            catch (Exception ex)
            {
                Trace.Log("Reboot failed.");
                Trace.LogException(ex);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void RebootThroughWmi()
        {
            using (var os = new ManagementClass("Win32_OperatingSystem"))
            {
                os.Scope.Options.EnablePrivileges = true;
                foreach (ManagementObject instance in os.GetInstances())
                {
                    using (ManagementBaseObject parameters = instance.GetMethodParameters("Win32Shutdown"))
                    {
                        // 2 = reboot, 4 = forced
                        parameters["Flags"] = 6;
                        parameters["Reserved"] = 0;
                        instance.InvokeMethod("Win32Shutdown", parameters, null);
                    }
                }
            }
        }
    }
}
