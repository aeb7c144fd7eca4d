/*
 * Links a promotion to a company. PromotionID and CompanyID together form the declared unique key.
 */
using QUAVORIX.Serialization.XMLs;

namespace QUAVORIX.Core.DataClasses
{
    [DbTable("promotion_companies")]
    [SerializationMap("DbPromotionCompany-f91eeb39-1284-417f-a4ce-454cf2b65f34")]
    [SerializationCompatibilityMap("QUAVORIX.FrontEnd.DataClasses.DbPromotionCompany")]
    public class DbPromotionCompany : LocalDBClassBase
    {
        [DbField("id")]
        public int ID;

        [DbField("promotion_id", IsUniqueKeyMember = true)]
        public int PromotionID;

        /// <summary>
        /// A null company_id reads as 0, so a promotion row with no company has CompanyID 0.
        /// </summary>
        [DbField("company_id", IsUniqueKeyMember = true, Nullable = true, NullValue = 0)]
        public int CompanyID;
    }
}
