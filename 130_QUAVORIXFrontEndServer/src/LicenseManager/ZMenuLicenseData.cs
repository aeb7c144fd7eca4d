using System;
using System.Linq;

namespace QUAVORIX.FrontEnd.Server.LicenseManager
{
    /// <summary>
    /// A ZMENU licence as stored in ad_zmenu_license and ad_zmenu_modules: the customer, the
    /// expiry, the modules and the three codes that sign them.
    /// </summary>
    [Serializable]
    public class ZMenuLicenseData
    {
        /// <summary>
        /// The modules of which a licence holds exactly one: the edition.
        /// </summary>
        private static readonly string[] MainModules = { "ZMENUT1", "ZMENUT3", "ZMENUT5", "ZMENUBAR", "ZRETAILT1" };

        public string CustomerName;
        public string CustomerReference;
        public DateTime ExpirationDate;
        public string CodeA;
        public string CodeB;
        public string CodeC;
        public ZMenuLicenseModuleData[] Modules = new ZMenuLicenseModuleData[0];

        /// <summary>
        /// The edition module with a quantity above zero, upper case; null when there is none.
        /// </summary>
        public string MainModule
        {
            get
            {
                return (Modules ?? new ZMenuLicenseModuleData[0])
                    .Where(m => m.ModuleQuantity > 0 && m.ModuleID != null && MainModules.Contains(m.ModuleID.ToUpper()))
                    .Select(m => m.ModuleID.ToUpper())
                    .FirstOrDefault();
            }
        }
    }
}
