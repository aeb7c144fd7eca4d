/*
 * Links a promotion to a concept store by ID. Unlike the company and cost center links, it
 * declares no unique key members.
 */
using QUAVORIX.Serialization.XMLs;

namespace QUAVORIX.Core.DataClasses
{
    [DbTable("promotion_conceptstores")]
    [SerializationMap("DbPromotionConceptStore-1cd51702-ffda-4e82-b701-d062d268ac76")]
    [SerializationCompatibilityMap("QUAVORIX.FrontEnd.DataClasses.DbPromotionConceptStore")]
    public class DbPromotionConceptStore : LocalDBClassBase
    {
        [DbField("id")]
        public int Id;

        [DbField("promotion_id")]
        public int PromotionId;

        [DbField("concept_store_id")]
        public int ConceptStoreId;
    }
}
