/*
 * Describes a concept store row. Attributes bind each field to a column of concept_stores, with
 * code as the unique key member. Besides identity and text, the row holds integer payment, card
 * and profile ids and a channel group string, plus a numeric form of the code.
 */
using QUAVORIX.Core.DataClasses;
using QUAVORIX.Utilities;

namespace Plugin.Calrafen.TransactionExtension.Admin.DataClasses
{
    [DbTable("concept_stores")]
    public class DbConceptStore : LocalDBClassBase
    {
        [DbField("id")]
        public int ID;

        /// <summary>
        /// Because Code is flagged as a unique key member, rows are keyed by their code rather than
        /// only by ID; CodeNumeric is derived from it.
        /// </summary>
        [DbField("code", IsUniqueKeyMember = true)]
        public string Code;

        [DbField("description")]
        public string Description;

        [DbField("zensaro_cash_payment_id")]
        public int ZensaroCashPaymentId;

        [DbField("zensaro_ccard_payment_id")]
        public int ZensaroCcardPaymentId;

        [DbField("zensaro_voucher_payment_id")]
        public int ZensaroVoucherPaymentId;

        [DbField("zensaro_cheque_payment_id")]
        public int ZensaroChequePaymentId;

        [DbField("zensaro_debitor_payment_id")]
        public int ZensaroDebitorPaymentId;

        [DbField("zensaro_topup_payment_id")]
        public int ZensaroTopupPaymentId;

        [DbField("zensaro_creditcard_id")]
        public int ZensaroCreditCardId;

        [DbField("zensaro_voucher_id")]
        public int ZensaroVoucherId;

        [DbField("obrolix_channel_group")]
        public string ObrolixChannelGroup;

        [DbField("obrolix_ws_profiles")]
        public int ObrolixWsProfiles;

        public int CodeNumeric
        {
            // Computed from Code by the helper on every read; it carries no DbField attribute, so
            // it is not a mapped column.
            get { return DataHelper.MapCodeToInteger(this.Code); }
        }
    }
}
