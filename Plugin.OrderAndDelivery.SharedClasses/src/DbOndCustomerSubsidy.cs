/*
 * Maps a customer_subsidies row that links a customer id to a subsidy id with an integer Priority;
 * the class itself neither orders nor compares rows by it.
 */
using System;
using QUAVORIX.Core.DataClasses;

namespace Plugin.OrderAndDelivery.SharedClasses
{
    [Serializable]
    [DbTable("customer_subsidies")]
    public class DbOndCustomerSubsidy : LocalDBClassBase
    {
        [DbField("id")]
        public int ID;

        [DbField("subsidy_id")]
        public int SubsidyId;

        [DbField("customer_id")]
        public int CustomerId;

        [DbField("priority")]
        public int Priority;
    }
}
