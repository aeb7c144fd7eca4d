/*
 * Links a promotion to a subsidy. PromotionID and SubsidyID form the declared unique key.
 */
using QUAVORIX.Serialization.XMLs;

namespace QUAVORIX.Core.DataClasses
{
    [DbTable("promotion_subsidies")]
    [SerializationMap("DbPromotionSubsidy-01c4de90-11c3-4537-983a-2af847eb6c35")]
    [SerializationCompatibilityMap("QUAVORIX.FrontEnd.DataClasses.DbPromotionSubsidy")]
    public class DbPromotionSubsidy : LocalDBClassBase
    {
        [DbField("id")]
        public int ID;

        [DbField("promotion_id", IsUniqueKeyMember = true)]
        public int PromotionID;

        /// <summary>
        /// A null subsidy_id reads as 0.
        /// </summary>
        [DbField("subsidy_id", IsUniqueKeyMember = true, Nullable = true, NullValue = 0)]
        public int SubsidyID;
    }
}
