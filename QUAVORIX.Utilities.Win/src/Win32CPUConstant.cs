/*
 * Names the WMI Win32_Processor class and its properties as constants for ManagementClass and the
 * ManagementBaseObject indexer; unlike the single-instance classes, this one yields one object per
 * processor.
 */
namespace QUAVORIX.Utilities
{
    /// <summary>
    /// Only const members; no instance is ever needed, and each use gets the value copied in when
    /// it is compiled.
    /// </summary>
    internal struct Win32CPUConstant
    {
        /// <summary>
        /// Spelled with uppercase WIN32, exactly as MachineSoftId passes it; WMI matches class
        /// names without regard to case, so either form finds the same class.
        /// </summary>
        internal const string Win32CPU = "WIN32_Processor";
        internal const string AddressWidth = "AddressWidth";
        internal const string Architecture = "Architecture";
        internal const string AssetTag = "AssetTag";
        internal const string Availability = "Availability";
        internal const string Caption = "Caption";
        internal const string Characteristics = "Characteristics";
        internal const string ConfigManagerErrorCode = "ConfigManagerErrorCode";
        internal const string ConfigManagerUserConfig = "ConfigManagerUserConfig";
        internal const string CpuStatus = "CpuStatus";
        internal const string CreationClassName = "CreationClassName";
        /// <summary>
        /// MachineSoftId captures Win32_Processor objects once, at type initialization. A
        /// time-varying value such as this one, read through those objects, shows that moment
        /// rather than the present.
        /// </summary>
        internal const string CurrentClockSpeed = "CurrentClockSpeed";
        internal const string CurrentVoltage = "CurrentVoltage";
        internal const string DataWidth = "DataWidth";
        internal const string Description = "Description";
        internal const string DeviceID = "DeviceID";
        internal const string ErrorCleared = "ErrorCleared";
        internal const string ErrorDescription = "ErrorDescription";
        internal const string ExtClock = "ExtClock";
        internal const string Family = "Family";
        internal const string InstallDate = "InstallDate";
        internal const string L2CacheSize = "L2CacheSize";
        internal const string L2CacheSpeed = "L2CacheSpeed";
        internal const string L3CacheSize = "L3CacheSize";
        internal const string L3CacheSpeed = "L3CacheSpeed";
        internal const string LastErrorCode = "LastErrorCode";
        internal const string Level = "Level";
        /// <summary>
        /// Varies from moment to moment; the same snapshot caveat as for CurrentClockSpeed applies.
        /// </summary>
        internal const string LoadPercentage = "LoadPercentage";
        internal const string Manufacturer = "Manufacturer";
        internal const string MaxClockSpeed = "MaxClockSpeed";
        internal const string Name = "Name";
        internal const string NumberOfCores = "NumberOfCores";
        internal const string NumberOfEnabledCore = "NumberOfEnabledCore";
        internal const string NumberOfLogicalProcessors = "NumberOfLogicalProcessors";
        internal const string OtherFamilyDescription = "OtherFamilyDescription";
        internal const string PartNumber = "PartNumber";
        internal const string PNPDeviceID = "PNPDeviceID";
        /// <summary>
        /// WMI returns this as an array, so ToString on the indexer result gives the array type
        /// name.
        /// </summary>
        internal const string PowerManagementCapabilities = "PowerManagementCapabilities";
        internal const string PowerManagementSupported = "PowerManagementSupported";
        /// <summary>
        /// MachineSoftId joins this value from every processor with a bar and hashes the result
        /// with SHA1 for CpuSerialNumber, so it feeds the machine id.
        /// </summary>
        internal const string ProcessorId = "ProcessorId";
        internal const string ProcessorType = "ProcessorType";
        internal const string Revision = "Revision";
        internal const string Role = "Role";
        internal const string SecondLevelAddressTranslationExtensions = "SecondLevelAddressTranslationExtensions";
        /// <summary>
        /// A different property from ProcessorId; swapping one for the other in the CPU hash would
        /// change every machine id.
        /// </summary>
        internal const string SerialNumber = "SerialNumber";
        internal const string SocketDesignation = "SocketDesignation";
        internal const string Status = "Status";
        internal const string StatusInfo = "StatusInfo";
        internal const string Stepping = "Stepping";
        internal const string SystemCreationClassName = "SystemCreationClassName";
        internal const string SystemName = "SystemName";
        internal const string ThreadCount = "ThreadCount";
        internal const string UniqueId = "UniqueId";
        internal const string UpgradeMethod = "UpgradeMethod";
        internal const string Version = "Version";
        internal const string VirtualizationFirmwareEnabled = "VirtualizationFirmwareEnabled";
        internal const string VMMonitorModeExtensions = "VMMonitorModeExtensions";
        internal const string VoltageCaps = "VoltageCaps";
    }
}
