using System;
using QUAVORIX.Serialization.XMLs;

namespace QUAVORIX.Core.DataClasses
{
    /// <summary>
    /// One row of customer_subsidies: a subsidy granted to a customer; the lowest priority comes
    /// first.
    /// </summary>
    [Serializable]
    [SerializationMap("DbCustomerSubsidy-b53c2e64-1a04-4015-a877-8b1a5079ee16")]
    [DbTable("customer_subsidies")]
    public class DbCustomerSubsidy : LocalDBClassBase
    {
        [DbField("id")]
        public int Id;
        [DbField("customer_id", IsUniqueKeyMember = true)]
        public int CustomerId;
        [DbField("subsidy_id", IsUniqueKeyMember = true)]
        public int SubsidyId;
        [DbField("priority")]
        public int Priority;
    }
}
