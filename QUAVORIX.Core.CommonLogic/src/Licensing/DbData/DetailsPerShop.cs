/*
 * Links a license detail row to a shop; GetLicenseInfo gathers these by DetailId for non-global,
 * shop-based modules.
 */
namespace QUAVORIX.Core.CommonLogic.Licensing.DbData
{
    public class DetailsPerShop
    {
        public int Id { get; set; }
        public int DetailId { get; set; }
        public int ShopId { get; set; }

        public DetailsPerShop() { }

        public DetailsPerShop(int id, int detailId, int shopId) {
            Id = id;
            DetailId = detailId;
            ShopId = shopId;
        }
    }
}
