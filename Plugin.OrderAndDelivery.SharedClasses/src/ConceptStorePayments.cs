/*
 * Holds seven integer identifiers, five for payments of different kinds and two for a credit card
 * and a voucher, each mapped to its own column through DbField. The class has no DbTable attribute
 * and no logic of its own, so it only supplies these fields to a derived type or mapping. Every
 * field is a plain int, so none can hold null in memory even though each column is declared
 * nullable with a NullValue of 0.
 */
using System;
using QUAVORIX.Core.DataClasses;

namespace Plugin.OrderAndDelivery.SharedClasses
{
    [Serializable]
    public class ConceptStorePayments : LocalDBClassBase
    {
        [DbField("zensaro_cash_payment_id",
                 Nullable = true,
                 NullValue = 0)]
        public int CashPaymentId;

        [DbField("zensaro_ccard_payment_id",
                 Nullable = true,
                 NullValue = 0)]
        public int CreditCardPaymentId;

        [DbField("zensaro_voucher_payment_id",
                 Nullable = true,
                 NullValue = 0)]
        public int VoucherPaymentId;

        [DbField("zensaro_cheque_payment_id",
                 Nullable = true,
                 NullValue = 0)]
        public int ChequePaymentId;

        [DbField("zensaro_debitor_payment_id",
                 Nullable = true,
                 NullValue = 0)]
        public int DebitorPaymentId;

        [DbField("zensaro_creditcard_id",
                 Nullable = true,
                 NullValue = 0)]
        public int CreditCardId;

        [DbField("zensaro_voucher_id",
                 Nullable = true,
                 NullValue = 0)]
        public int VoucherId;
    }
}
