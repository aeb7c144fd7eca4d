/*
 * One licensed module row. GetLicenseInfo turns each row into a module: global rows get no till or
 * shop links, and other rows get the till links or the shop links whose DetailId equals Id, chosen
 * by LicenseMode. TillTypeFilter and ShowExtraNumber are passed through unchanged.
 */
namespace QUAVORIX.Core.CommonLogic.Licensing.DbData
{
    public class LicenseDetails
    {
        public int Id { get; set; }
        public string ModuleId { get; set; }
        public string ModuleDescription { get; set; }
        public bool IsGlobal { get; set; }
        public LicenseModes LicenseMode { get; set; }
        public bool ShowExtraNumber { get; set; }
        public string TillTypeFilter { get; set; }

        public LicenseDetails() { }

        public LicenseDetails(int id, string moduleId, string moduleDescription, bool isGlobal, LicenseModes licenseMode, bool showExtraNumber, string tillTyperFilter) {
            Id = id;
            ModuleId = moduleId;
            ModuleDescription = moduleDescription;
            IsGlobal = isGlobal;
            LicenseMode = licenseMode;
            ShowExtraNumber = showExtraNumber;
            TillTypeFilter = tillTyperFilter;
        }
    }
}
