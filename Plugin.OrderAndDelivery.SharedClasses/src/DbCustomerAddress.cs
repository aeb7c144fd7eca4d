/*
 * Address row of ond_customer_addresses that extends DBAddressBase with the owning customer's id.
 * AreaZone carries no DbField attribute.
 */
using System;
using QUAVORIX.Core.DataClasses;

namespace Plugin.OrderAndDelivery.SharedClasses
{
    [Serializable]
    [DbTable("ond_customer_addresses")]
    public class DbCustomerAddress : DBAddressBase
    {
        [DbField("customer_id")]
        public int CustomerId;

        public string AreaZone;
    }
}
