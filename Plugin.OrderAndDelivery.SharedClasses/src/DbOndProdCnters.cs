/*
 * Maps a row of ond_transaction_prod_cntrs that links a transaction id to a production center id,
 * with a decimal preparation weight.
 */
using System;
using QUAVORIX.Core.DataClasses;

namespace Plugin.OrderAndDelivery.SharedClasses
{
    [Serializable]
    [DbTable("ond_transaction_prod_cntrs")]
    public class DbOndProdCnters : LocalDBClassBase
    {
        [DbField("ID")]
        public int ID;

        [DbField("ond_transaction_id")]
        public int OndTransactionId;

        [DbField("production_center_id")]
        public int ProductionCenterId;

        /// <summary>
        /// A plain decimal, so it cannot hold null in memory even though its column is declared
        /// nullable.
        /// </summary>
        [DbField("preparation_weight",
                 Nullable = true,
                 NullValue = 0)]
        public decimal PreparationWeight;
    }
}
