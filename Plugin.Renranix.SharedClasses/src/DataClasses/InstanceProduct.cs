/*
 * A product entry of a product sync payload, linked to its category by category_pk, with one price
 * plus a prices list of per-level entries and flags for additions, delivery and service-cost
 * items; property names are the JSON keys.
 */
using System.Collections.Generic;

namespace Plugin.Renranix.SharedClasses.DataClasses
{
    public class InstanceProduct
    {
        public string pk { get; set; }
        public string id { get; set; }
        public string label { get; set; }
        public string descr { get; set; }
        public bool enabled { get; set; }
        public decimal price { get; set; }
        public List<InstancePrice> prices { get; set; }
        public string category_pk { get; set; }
        public bool is_addition { get; set; }
        public bool is_delivery { get; set; }
        public bool is_service_cost { get; set; }
        public string plu { get; set; }
    }
}
