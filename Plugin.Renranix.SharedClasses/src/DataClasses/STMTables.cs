/*
 * Table sync payload; shop_id is taken from the login when syncing.
 */
using System.Collections.Generic;

namespace Plugin.Renranix.SharedClasses.DataClasses
{
    public class STMTables
    {
        public string shop_id { get; set; }
        public List<InstanceTable> instances { get; set; }
    }
}
