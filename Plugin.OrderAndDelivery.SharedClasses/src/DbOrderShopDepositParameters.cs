/*
 * Maps a shop's deposit settings from order_shop_deposit. It holds the article and payment ids a
 * deposit uses, its percent amount, whether it is mandatory or modifiable, and a
 * DepositDeleteOrderEnum value. Unlike most classes in this namespace it is not marked
 * Serializable.
 */
using QUAVORIX.Core.DataClasses;

namespace Plugin.OrderAndDelivery.SharedClasses
{
    [DbTable("order_shop_deposit")]
    public class DbOrderShopDepositParameters : LocalDBClassBase
    {
        [DbField("ID")]
        public int Id;

        [DbField("shop_id")]
        public int DepositShopId;

        [DbField("dpst_shop_artid")]
        public int DepositArticleId;

        [DbField("dpst_shop_payid")]
        public int DepositPaymentId;

        [DbField("dpst_shop_prcntamt")]
        public decimal DepositPercentAmount;

        [DbField("dpst_shop_is_mndtry")]
        public bool DepositIsMandatory;

        [DbField("dpst_shop_is_mdfbl")]
        public bool DepositIsModifiable;

        [DbField("dpst_shop_delorder")]
        public DepositDeleteOrderEnum DepositDeleteOrderEnum;
    }
}
