/*
 * Names the WMI Win32_BIOS class and its properties as constants for ManagementClass and the
 * ManagementBaseObject indexer; as with the other constant structs here, the values are inlined
 * where used.
 */
namespace QUAVORIX.Utilities
{
    internal struct Win32BIOSConstant
    {
        /// <summary>
        /// The same class text that MachineSoftId queries for its BIOS object.
        /// </summary>
        internal const string Win32BIOS = "Win32_BIOS";
        
        /// <summary>
        /// WMI returns this and BIOSVersion as arrays, so calling ToString on the indexer result
        /// gives the array type name, not the entries.
        /// </summary>
        internal const string BiosCharacteristics = "BiosCharacteristics";
        internal const string BIOSVersion = "BIOSVersion";
        internal const string BuildNumber = "BuildNumber";
        internal const string Caption = "Caption";
        internal const string CodeSet = "CodeSet";
        internal const string CurrentLanguage = "CurrentLanguage";
        internal const string Description = "Description";
        internal const string EmbeddedControllerMajorVersion = "EmbeddedControllerMajorVersion";
        internal const string EmbeddedControllerMinorVersion = "EmbeddedControllerMinorVersion";
        internal const string IdentificationCode = "IdentificationCode";
        internal const string InstallableLanguages = "InstallableLanguages";
        internal const string InstallDate = "InstallDate";
        internal const string LanguageEdition = "LanguageEdition";
        internal const string ListOfLanguages = "ListOfLanguages";
        internal const string Manufacturer = "Manufacturer";
        internal const string Name = "Name";
        internal const string OtherTargetOS = "OtherTargetOS";
        internal const string PrimaryBIOS = "PrimaryBIOS";
        /// <summary>
        /// Arrives as a DMTF datetime string; ManagementDateTimeConverter.ToDateTime parses it into
        /// a DateTime.
        /// </summary>
        internal const string ReleaseDate = "ReleaseDate";
        /// <summary>
        /// The key MachineSoftId reads from the first BIOS instance for BiosSerialNumber and for
        /// the machine id.
        /// </summary>
        internal const string SerialNumber = "SerialNumber";
        internal const string SMBIOSBIOSVersion = "SMBIOSBIOSVersion";
        internal const string SMBIOSMajorVersion = "SMBIOSMajorVersion";
        internal const string SMBIOSMinorVersion = "SMBIOSMinorVersion";
        internal const string SMBIOSPresent = "SMBIOSPresent";
        internal const string SoftwareElementID = "SoftwareElementID";
        internal const string SoftwareElementState = "SoftwareElementState";
        internal const string Status = "Status";
        internal const string SystemBiosMajorVersion = "SystemBiosMajorVersion";
        internal const string SystemBiosMinorVersion = "SystemBiosMinorVersion";
        internal const string TargetOperatingSystem = "TargetOperatingSystem";
        internal const string Version = "Version";
    }
}
