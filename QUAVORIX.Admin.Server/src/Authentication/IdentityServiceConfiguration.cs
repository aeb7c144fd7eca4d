/*
 * Maps the JSON fields jwks_uri and issuer onto properties when deserialized with Newtonsoft.Json.
 */
using Newtonsoft.Json;

namespace QUAVORIX.Admin.Server.Authentication
{
    public class IdentityServiceConfiguration
    {
        [JsonProperty("jwks_uri")]
        public string JWKSUri { get; set; }

        [JsonProperty("issuer")]
        public string Issuer { get; set; }
    }
}
