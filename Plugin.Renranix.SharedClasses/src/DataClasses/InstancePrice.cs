/*
 * A price for one price level id, carried in a product's prices list.
 */
namespace Plugin.Renranix.SharedClasses.DataClasses
{
    public class InstancePrice
    {
        public string pricelevel_id { get; set; }
        public bool valid { get; set; }
        public decimal prezzo { get; set; }

    }
}
