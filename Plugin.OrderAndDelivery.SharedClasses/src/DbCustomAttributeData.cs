using QUAVORIX.Core.DataClasses;

namespace Plugin.OrderAndDelivery.SharedClasses
{
    /// <summary>
    /// A custom attribute value of a customer (custom_attr_data), e.g. a dietary attribute.
    /// </summary>
    [DbTable("custom_attr_data")]
    public class DbCustomAttributeData : LocalDBClassBase
    {
        [DbField("id")]
        public int ID;

        [DbField("custom_attribute_id")]
        public int CustomAttributeId;

        [DbField("custom_attribute_value")]
        public string CustomAttributeValue;

        [DbField("customer_id")]
        public int CustomerId;
    }
}
