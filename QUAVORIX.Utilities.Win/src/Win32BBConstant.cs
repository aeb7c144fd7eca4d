/*
 * Names the WMI Win32_BaseBoard class and its properties as constants. They can serve as the class
 * argument to ManagementClass and as keys for the ManagementBaseObject indexer, so each text must
 * keep the WMI spelling.
 */
namespace QUAVORIX.Utilities
{
    /// <summary>
    /// Holds only const members and is never instantiated. Consts are copied into each use when
    /// compiled, so a changed value reaches code only after that code is rebuilt.
    /// </summary>
    internal struct Win32BBConstant
    {
        internal const string Win32BaseBoard = "Win32_BaseBoard";
        internal const string Caption = "Caption";
        internal const string ConfigOptions = "ConfigOptions";
        internal const string CreationClassName = "CreationClassName";
        internal const string Depth = "Depth";
        internal const string Description = "Description";
        internal const string Height = "Height";
        internal const string HostingBoard = "HostingBoard";
        internal const string HotSwappable = "HotSwappable";
        internal const string InstallDate = "InstallDate";
        internal const string Manufacturer = "Manufacturer";
        internal const string Model = "Model";
        internal const string Name = "Name";
        internal const string OtherIdentifyingInfo = "OtherIdentifyingInfo";
        internal const string PartNumber = "PartNumber";
        internal const string PoweredOn = "PoweredOn";
        internal const string Product = "Product";
        internal const string Removable = "Removable";
        internal const string Replaceable = "Replaceable";
        internal const string RequirementsDescription = "RequirementsDescription";
        internal const string RequiresDaughterBoard = "RequiresDaughterBoard";
        /// <summary>
        /// The same key MachineSoftId reads from its first base board object for
        /// BaseBoardSerialNumber and for the machine id.
        /// </summary>
        internal const string SerialNumber = "SerialNumber";
        internal const string SKU = "SKU";
        internal const string SlotLayout = "SlotLayout";
        internal const string SpecialRequirements = "SpecialRequirements";
        internal const string Status = "Status";
        internal const string Tag = "Tag";
        internal const string Version = "Version";
        internal const string Weight = "Weight";
        internal const string Width = "Width";
    }
}
