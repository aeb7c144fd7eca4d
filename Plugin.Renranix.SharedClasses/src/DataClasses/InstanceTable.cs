/*
 * A table entry of a table sync payload; its property names, deliveryType included, are its JSON
 * keys.
 */
namespace Plugin.Renranix.SharedClasses.DataClasses
{
    public class InstanceTable
    {
        public string pk { get; set; }
        public string id { get; set; }
        public string label { get; set; }
        public string descr { get; set; }
        public string deliveryType { get; set; }
    }
}
