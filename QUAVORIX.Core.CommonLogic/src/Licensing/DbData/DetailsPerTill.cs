/*
 * Links a license detail row to a till; GetLicenseInfo gathers these by DetailId for non-global,
 * till-based modules.
 */
namespace QUAVORIX.Core.CommonLogic.Licensing.DbData
{
    public class DetailsPerTill
    {
        public int Id { get; set; }
        public int DetailId { get; set; }
        public int TillId { get; set; }

        public DetailsPerTill() { }
        public DetailsPerTill(int id, int detailId, int tillId) {
            Id = id;
            DetailId = detailId;
            TillId = tillId;
        }
    }
}
