/*
 * Maps an activation barcode to a promotion id.
 */
using System;

namespace QUAVORIX.FrontEnd.DataClasses
{    
    public class DbPromotionBarcode : LocalDBClassBase 
    {
        [DbField("ID")]
        public Int32 ID;
        [DbField("promotion_id")]
        public Int32 PromotionID;
        [DbField("activation_barcode")]
        public String ActivationBarcode;        
    }
}
