/*
 * Pairs license data with the outcome of updating that license on the database.
 */
using QUAVORIX.Core.CommonLogic.Licensing;
using QUAVORIX.DbHelper;
using QUAVORIX.Utilities;

namespace QUAVORIX.SharedData.Licensing
{
    public class GetLicenseResult
    {
        public LicenseData License { get; set; }
        public UpdateLicenseDataOnDbResult UpdateDbResult { get; set; }
    }
}
