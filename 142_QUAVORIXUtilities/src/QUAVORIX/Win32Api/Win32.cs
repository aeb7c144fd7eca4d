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
    }
}
