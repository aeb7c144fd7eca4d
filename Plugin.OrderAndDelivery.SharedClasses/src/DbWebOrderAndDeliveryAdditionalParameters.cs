/*
 * Maps a custom_attr_data row: an attribute name, its type from
 * DbCustomAttribute.CustomAttributeTypes, and its value, which is always stored as a string
 * whatever the type.
 */
using System;
using QUAVORIX.Core.DataClasses;

namespace Plugin.OrderAndDelivery.SharedClasses
{
    [Serializable]
    [DbTable("custom_attr_data")]
    public class DbWebOrderAndDeliveryAdditionalParameters  : LocalDBClassBase
    {
        [DbField("id")]
        public int ID;

        [DbField("attribute_name")]
        public string AttributeName;

        [DbField("attribute_type")]
        public DbCustomAttribute.CustomAttributeTypes AttributeType;

        [DbField("custom_attribute_value")]
        public string AttributeValue;

    }
}
