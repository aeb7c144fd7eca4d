/*
 * Names the WMI Win32_SystemBIOS association class and its two reference properties.
 */
namespace QUAVORIX.Utilities
{
    internal struct Win32SBIOSConstant
    {
        internal const string Win32SystemBIOS = "Win32_SystemBIOS";

        internal const string PartComponent = "PartComponent";
        internal const string GroupComponent = "GroupComponent";
    }
}
