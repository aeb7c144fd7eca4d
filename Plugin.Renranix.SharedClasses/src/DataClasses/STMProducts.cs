/*
 * Product sync payload; shop_id is replaced with the login's shop id when syncing.
 */
using System.Collections.Generic;

namespace Plugin.Renranix.SharedClasses.DataClasses
{
    public class STMProducts
    {
        public string shop_id { get; set; }
        public List<InstanceProduct> instances { get; set; }
    }
}
