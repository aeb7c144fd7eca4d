/*
 * Links a promotion to a cost center. PromotionID and CostCenterID form the declared unique key.
 */
using QUAVORIX.Serialization.XMLs;

namespace QUAVORIX.Core.DataClasses
{
    [DbTable("promotion_cost_centers")]
    [SerializationMap("DbPromotionCostCenter-dacf0fe9-589a-44aa-8652-c2211d7db2bf")]
    [SerializationCompatibilityMap("QUAVORIX.FrontEnd.DataClasses.DbPromotionCostCenter")]
    public class DbPromotionCostCenter : LocalDBClassBase
    {
        [DbField("id")]
        public int ID;

        [DbField("promotion_id", IsUniqueKeyMember = true)]
        public int PromotionID;

        /// <summary>
        /// A null cost_center_id reads as 0.
        /// </summary>
        [DbField("cost_center_id", IsUniqueKeyMember = true, Nullable = true, NullValue = 0)]
        public int CostCenterID;
    }
}
