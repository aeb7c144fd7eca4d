/*
 * Gives the code a payment is reported under: the record's obrolix_payment_code column when it is
 * non-null, or else the payment's Description.
 */
using QUAVORIX.Core.DataClasses;
using QUAVORIX.FrontEnd.BusinessLogic;
using QUAVORIX.Utilities;

namespace Plugin.Obrolix.FrontEnd
{
    public static class TransPaymentExtensions
    {
        public static string ObrolixPaymentCode(this TransPayment transPayment)
        {
            if (transPayment.Data["obrolix_payment_code"] == null)
            {
                return transPayment.Data.Description;
            }

            return SafeConvert.ToString(transPayment.Data["obrolix_payment_code"]);
        }
    }
}
