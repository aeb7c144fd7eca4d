/*
 * Names the WMI Win32_OperatingSystem class and its properties as constants for ManagementClass
 * and the ManagementBaseObject indexer. The class has one instance for the running system, so
 * taking the first instance, as MachineSoftId does, reads that system.
 */
namespace QUAVORIX.Utilities
{
    /// <summary>
    /// Const members only, copied into each use at compile time, so changing a value needs a
    /// rebuild of the code that uses it.
    /// </summary>
    internal struct Win32OSConstant
    {
        /// <summary>
        /// The same class text MachineSoftId queries for the operating-system object that
        /// CalculateId reads.
        /// </summary>
        internal const string Win32OperatingSystem = "Win32_OperatingSystem";
        internal const string BuildNumber = "BuildNumber";
        internal const string BuildType = "BuildType";
        internal const string Caption = "Caption";
        internal const string CodeSet = "CodeSet";
        internal const string CountryCode = "CountryCode";
        internal const string CreationClassName = "CreationClassName";
        internal const string CSCreationClassName = "CSCreationClassName";
        internal const string CSDVersion = "CSDVersion";
        internal const string CSName = "CSName";
        internal const string CurrentTimeZone = "CurrentTimeZone";
        /// <summary>
        /// These four keep the underscore because that is the WMI property spelling; changing the
        /// text to match the other constants would make the indexer throw.
        /// </summary>
        internal const string DataExecutionPrevention_Available = "DataExecutionPrevention_Available";
        internal const string DataExecutionPrevention_32BitApplications = "DataExecutionPrevention_32BitApplications";
        internal const string DataExecutionPrevention_Drivers = "DataExecutionPrevention_Drivers";
        internal const string DataExecutionPrevention_SupportPolicy = "DataExecutionPrevention_SupportPolicy";
        internal const string Debug = "Debug";
        internal const string Description = "Description";
        internal const string Distributed = "Distributed";
        internal const string EncryptionLevel = "EncryptionLevel";
        internal const string ForegroundApplicationBoost = "ForegroundApplicationBoost";
        /// <summary>
        /// Memory counts such as this change constantly; an object captured once, as in
        /// MachineSoftId, keeps the value from that moment.
        /// </summary>
        internal const string FreePhysicalMemory = "FreePhysicalMemory";
        internal const string FreeSpaceInPagingFiles = "FreeSpaceInPagingFiles";
        internal const string FreeVirtualMemory = "FreeVirtualMemory";
        internal const string InstallDate = "InstallDate";
        internal const string LargeSystemCache = "LargeSystemCache";
        /// <summary>
        /// Arrives as a DMTF datetime string, as do InstallDate and LocalDateTime;
        /// ManagementDateTimeConverter.ToDateTime parses it.
        /// </summary>
        internal const string LastBootUpTime = "LastBootUpTime";
        internal const string LocalDateTime = "LocalDateTime";
        internal const string Locale = "Locale";
        internal const string Manufacturer = "Manufacturer";
        internal const string MaxNumberOfProcesses = "MaxNumberOfProcesses";
        internal const string MaxProcessMemorySize = "MaxProcessMemorySize";
        /// <summary>
        /// WMI returns this as a string array, so ToString on the indexer result gives the array
        /// type name.
        /// </summary>
        internal const string MUILanguages = "MUILanguages";
        internal const string Name = "Name";
        internal const string NumberOfLicensedUsers = "NumberOfLicensedUsers";
        /// <summary>
        /// Changes as processes start and exit, so a value read from a captured object stays at its
        /// capture-time count.
        /// </summary>
        internal const string NumberOfProcesses = "NumberOfProcesses";
        internal const string NumberOfUsers = "NumberOfUsers";
        internal const string OperatingSystemSKU = "OperatingSystemSKU";
        internal const string Organization = "Organization";
        internal const string OSArchitecture = "OSArchitecture";
        internal const string OSLanguage = "OSLanguage";
        internal const string OSProductSuite = "OSProductSuite";
        internal const string OSType = "OSType";
        internal const string OtherTypeDescription = "OtherTypeDescription";
        internal const string PAEEnabled = "PAEEnabled";
        internal const string PlusProductID = "PlusProductID";
        internal const string PlusVersionNumber = "PlusVersionNumber";
        internal const string PortableOperatingSystem = "PortableOperatingSystem";
        internal const string Primary = "Primary";
        internal const string ProductType = "ProductType";
        internal const string RegisteredUser = "RegisteredUser";
        /// <summary>
        /// The key CalculateId reads from the operating-system object; it is one of the six parts
        /// of the machine id hash.
        /// </summary>
        internal const string SerialNumber = "SerialNumber";
        internal const string ServicePackMajorVersion = "ServicePackMajorVersion";
        internal const string ServicePackMinorVersion = "ServicePackMinorVersion";
        internal const string SizeStoredInPagingFiles = "SizeStoredInPagingFiles";
        internal const string Status = "Status";
        internal const string SuiteMask = "SuiteMask";
        internal const string SystemDevice = "SystemDevice";
        internal const string SystemDirectory = "SystemDirectory";
        internal const string SystemDrive = "SystemDrive";
        internal const string TotalSwapSpaceSize = "TotalSwapSpaceSize";
        internal const string TotalVirtualMemorySize = "TotalVirtualMemorySize";
        internal const string TotalVisibleMemorySize = "TotalVisibleMemorySize";
        internal const string Version = "Version";
        internal const string WindowsDirectory = "WindowsDirectory";
        /// <summary>
        /// The order of the constants has no effect; these two sit after WindowsDirectory but
        /// behave like the rest.
        /// </summary>
        internal const string QuantumLength = "QuantumLength";
        internal const string QuantumType = "QuantumType";
    }
}
