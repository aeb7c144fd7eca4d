/*
 * A category entry of a category sync payload; its property names serve unchanged as JSON keys.
 */
namespace Plugin.Renranix.SharedClasses.DataClasses
{
    public class InstanceCategory
    {
        public string pk { get; set; }
        public string id { get; set; }
        public string label { get; set; }
        public string descr { get; set; }
        public bool enabled { get; set; }
    }
}
