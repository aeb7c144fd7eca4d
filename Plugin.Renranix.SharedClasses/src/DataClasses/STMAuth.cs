/*
 * Login request body; its lower-case property names are the JSON keys.
 */
namespace Plugin.Renranix.SharedClasses.DataClasses
{
    public class STMAuth
    {
        public string username { get; set; }
        public string password { get; set; }
    }
}
