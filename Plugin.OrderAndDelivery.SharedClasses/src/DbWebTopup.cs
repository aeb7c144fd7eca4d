/*
 * Maps one row of web_payments. Each row holds a card number and an amount with an optional bonus,
 * the authorization state, the provider and authorization id, and the payment timestamp. Three
 * further columns, for balance write time, till and transaction number, are nullable and stay null
 * until they are set.
 */
using System;
using QUAVORIX.Core.DataClasses;

namespace Plugin.OrderAndDelivery.SharedClasses
{
    [Serializable]
    [DbTable("web_payments")]
    public class DbWebTopup : LocalDBClassBase
    {
        [DbField("ID")]
        public int ID;

        [DbField("guid")]
        public string GUID;

        [DbField("card_num")]
        public string CardNum;

        [DbField("amount")]
        public decimal Amount;

        [DbField("authorization_state")]
        public WebTopupStatus Status;

        [DbField("bonus_amount")]
        public decimal? BonusAmount;

        [DbField("payment_timestamp")]
        public DateTime TopupTimestamp;

        [DbField("provider_name")]
        public string ProviderName;

        [DbField("authorization_id")]
        public string AuthorizationNumber;

        [DbField("balance_write_timestamp",
                 Nullable = true)]
        public DateTime? BalanceWriteTimestamp;

        [DbField("balance_write_till_id",
                 Nullable = true)]
        public int? BalanceWriteTillId;

        [DbField("balance_write_trans_num",
                 Nullable = true)]
        public int? BalanceWriteTransNum;

        /// <summary>
        /// A static readonly value shared by the whole type rather than stored per row; it has no
        /// DbField attribute, so it is not one of the mapped columns.
        /// </summary>
        public static readonly DateTime PendingDateTime = new DateTime(2000, 1, 1);
    }
}
