/*
 * Records a causal applied by an operator, stamped with the local time at construction, plus a
 * promotion ID. The parameterless constructor leaves every field at its default, and GetACopy
 * clones the record.
 */
using System;
using QUAVORIX.Serialization.XMLs;

namespace QUAVORIX.Core.DataClasses
{
    [SerializationMap("ArticleCausalData-44ea8da6-cbb6-4933-af3d-2e2cea7f9858")]
    [SerializationCompatibilityMap("QUAVORIX.FrontEnd.BusinessLogic.ArticleCausalData")]
    [SerializationCompatibilityMap("QUAVORIX.FrontEnd.SharedClasses.ArticleCausalData")]
    public class ArticleCausalData
    {
        public ArticleCausalData(DbArticleCausal causal, int operatorID)
        {
            Causal = causal;
            OperatorID = operatorID;
            Timestamp = DateTime.Now;
        }

        public ArticleCausalData()
        {
        }
        
        public DbArticleCausal Causal;
        public int OperatorID;
        public DateTime Timestamp;
        public long PromotionID;

        public ArticleCausalData GetACopy()
        {
            // MemberwiseClone copies OperatorID, Timestamp and PromotionID by value but would
            // leave Causal shared, so the next line gives the copy its own causal object.
            ArticleCausalData a = (ArticleCausalData)MemberwiseClone();                        
            a.Causal = (DbArticleCausal)Causal.GetACopy();
            return a;
        }
    }
}
