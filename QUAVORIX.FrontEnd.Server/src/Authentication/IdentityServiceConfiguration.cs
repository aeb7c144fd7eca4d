using Newtonsoft.Json;

namespace QUAVORIX.FrontEnd.Server.Authentication
{
    /// <summary>
    /// Class for readinf url and issuer from my/.well-known/openid-configuration
    /// </summary>
    /// <example>
    /// {
    ///   "jwks_uri": "https://localhost:44395/.well-known/openid-configuration/jwks",
    ///   "issuer": "https://localhost:44395",
    /// }
    /// </example>
    public class IdentityServiceConfiguration
    {
        [JsonProperty("jwks_uri")]
        public string JWKSUri { get; set; }

        [JsonProperty("issuer")]
        public string Issuer { get; set; }
    }
}
