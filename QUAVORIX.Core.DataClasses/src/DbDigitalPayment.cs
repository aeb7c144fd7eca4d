using System;
using QUAVORIX.Serialization.XMLs;
using QUAVORIX.Translation;

namespace QUAVORIX.Core.DataClasses
{
    /// <summary>
    /// One row of the digital_payments table: a digital means of payment bound to a payment, and
    /// the prepayment balance its recharges go to.
    /// </summary>
    [Serializable]
    [SerializationMap("DbDigitalPayment-47a60416-1297-433b-ad6f-30337f690ab8")]
    [DbTable("digital_payments")]
    public class DbDigitalPayment : LocalDBClassBase
    {
        /// <summary>
        /// Stored in prepay_recharge_behav.
        /// </summary>
        public enum PrepayRechargeType
        {
            [Trl_T("Cash balance")]
            Cash = 1,
            [Trl_T("Voucher balance")]
            Voucher = 2,
        }

        [DbField("id")]
        public int ID;
        [DbField("code", IsUniqueKeyMember = true)]
        public string Code;
        [DbField("description")]
        public string Description;
        [DbField("payment_id")]
        public int PaymentID;
        [DbField("prepay_recharge_behav", Nullable = true, NullValue = 0)]
        public PrepayRechargeType RechargeType = PrepayRechargeType.Cash;
        [DbField("visibility_criteria_id", Nullable = true, NullValue = 0)]
        public int VisibilityCriteriaID;

        /// <summary>
        /// Authorization number of the payment in the current transaction; not stored here.
        /// </summary>
        public string AuthorizationNumber;
    }
}
