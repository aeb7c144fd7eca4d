using System;
using System.Management;

namespace QUAVORIX.Win32Api
{
    /// <summary>
    /// Calls into the Windows system shared by the programs.
    /// </summary>
    public static class Win32
    {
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
