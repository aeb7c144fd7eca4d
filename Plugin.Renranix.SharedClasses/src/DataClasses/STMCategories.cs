/*
 * Category sync payload; shop_id is overwritten with the login's shop id before sending.
 */
using System.Collections.Generic;

namespace Plugin.Renranix.SharedClasses.DataClasses
{
    public class STMCategories
    {
        public string shop_id { get; set; }
        public List<InstanceCategory> instances { get; set; }
    }
}
