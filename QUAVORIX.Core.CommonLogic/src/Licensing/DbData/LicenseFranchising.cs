/*
 * One franchisee and its admin license count. CheckLicense sums AdminLicenses over all rows and
 * fails when the total exceeds the licensed admin number.
 */
namespace QUAVORIX.Core.CommonLogic.Licensing.DbData
{
    public class LicenseFranchising
    {
        public int Id { get; set; }
        public string FranchiseeId { get; set; }
        public int AdminLicenses { get; set; }

        public LicenseFranchising() {
        }

        public LicenseFranchising(int id, string franchiseeId, int adminLicenses) {
            this.Id = id;
            this.FranchiseeId = franchiseeId;
            this.AdminLicenses = adminLicenses;
        }

    }
}
