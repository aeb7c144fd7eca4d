/*
 * Names the WMI Win32_ComputerSystemProduct class and its properties; UUID and IdentifyingNumber
 * are the keys MachineSoftId reads from its first instance.
 */
namespace QUAVORIX.Utilities
{
    internal struct Win32CSPConstant
    {
        internal const string Win32ComputerSystemProduct = "Win32_ComputerSystemProduct";
        internal const string Caption = "Caption";
        internal const string Description = "Description";
        internal const string IdentifyingNumber = "IdentifyingNumber";
        internal const string Name = "Name";
        internal const string SKUNumber = "SKUNumber";
        internal const string Vendor = "Vendor";
        internal const string Version = "Version";
        internal const string UUID = "UUID";
    }
}
