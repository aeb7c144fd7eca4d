/*
 * Holds one activation barcode string for a promotion. Unlike most classes here, it has no DbTable
 * attribute.
 */
using QUAVORIX.Serialization.XMLs;

namespace QUAVORIX.Core.DataClasses
{
    [SerializationMap("DbPromotionBarcode-ed355d6e-e8ee-4d27-91c9-64b30f5af8e0")]
    [SerializationCompatibilityMap("QUAVORIX.FrontEnd.DataClasses.DbPromotionBarcode")]
    public class DbPromotionBarcode : LocalDBClassBase
    { 
        [DbField("ID")]
        public int ID;

        [DbField("promotion_id")]
        public int PromotionID;

        [DbField("activation_barcode")]
        public string ActivationBarcode;

    }
}
