/*
 * Describes a promotion entered by hand: the DbPromotion record, the operator and supervisor IDs,
 * a timestamp and the activating barcode, with a manual discount looked up per action ID.
 */
using System;
using QUAVORIX.Core.DataClasses;

namespace QUAVORIX.Promotion.Interop
{
        public interface IManualPromotion : IItem
        {
                DbPromotion Data { get; }
                int OperatorID { get; set; }
                int SupervisorID { get; set; }
                DateTime Timestamp { get; set; }
                string ActivationBarcode { get; }
                string ActivationVariableBarcode { get; }
                DbPromotionBarcode ActivationBarcodeRecord { get; }

                decimal GetManualDiscount(int actionID);
        }
}
