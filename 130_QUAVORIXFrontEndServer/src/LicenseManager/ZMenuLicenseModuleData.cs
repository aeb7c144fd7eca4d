using System;

namespace QUAVORIX.FrontEnd.Server.LicenseManager
{
    /// <summary>
    /// One licensed module of a ZMENU licence and its quantity.
    /// </summary>
    [Serializable]
    public struct ZMenuLicenseModuleData
    {
        public string ModuleID;
        public int ModuleQuantity;
    }
}
