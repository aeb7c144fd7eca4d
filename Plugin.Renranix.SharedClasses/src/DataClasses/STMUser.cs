/*
 * The user in a login reply; its id is stored as the shop id.
 */
namespace Plugin.Renranix.SharedClasses.DataClasses
{
    public class STMUser
    {
        public string id { get; set; }
        public string username { get; set; }
    }
}
