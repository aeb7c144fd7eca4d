/*
 * Maps one pfc_promo_profitcenters row linking a promotion to a profit center and a profit center
 * group.
 */
using QUAVORIX.Core.DataClasses;

namespace Plugin.ProfitCenters.Shared
{
    [DbTable("pfc_promo_profitcenters")]
    public class DBPromotionProfitCenters : LocalDBClassBase
    {
        [DbField("ID")]
        public int ID;
        [DbField("promotion_id")]
        public int PromotionID;
        [DbField("profit_center_id")]
        public int ProfitCenterID;
        [DbField("pc_group_id")]
        public int ProfitCenterGroupID;
    }
}
