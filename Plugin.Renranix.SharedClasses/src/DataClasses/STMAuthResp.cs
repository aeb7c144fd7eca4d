/*
 * Login reply: the token, the user whose id becomes the shop id, and error text.
 */
namespace Plugin.Renranix.SharedClasses.DataClasses
{
    public class STMAuthResp
    {
        public string token { get; set; }
        public STMUser data { get; set; }
        public string error { get; set; }
    }
}
