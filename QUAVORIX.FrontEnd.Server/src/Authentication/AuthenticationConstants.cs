using System.Collections.Generic;

namespace QUAVORIX.FrontEnd.Server.Authentication
{
    public class AuthenticationConstants
    {
        public const string EndPointForJWTToken = "/connect/token";   //EndPoint on authentication server that gives a JWT
        public const string ClientCredentialFlow = "client_credentials"; //Authentication method of the server that we use
        public const string GrantType = "grant_type";
        public const string ClientId = "client_id";
        public const string ClientSecret = "client_secret";
        public const string AccessToken = "access_token";
        public const string ErrorPayload = "error";

        public const string JsonRpcHeaderDbAlias = "QUAVORIX-dbalias";  // JSON-RPC Header used by the server to identidy the service

        public const string AuthHeaderClientJWT = "Authentication";
        public const string AuthHeaderSecurityServerUrl = "QUAVORIX-Security-Server";
        public const string AuthHeaderJwtValidationResult = "QUAVORIX-Jwt-Validation";

        public const string IdentityService = "IdentityService";

        /// <summary>
        /// Methods that doesn't require authentication.
        /// </summary>
        public static readonly List<string> UnprotectedMethods = new List<string>()
        {
            "GetDatabaseUtcDate",
            "SetTillPublicKey",
            "GetUrlIdentityService",
            "IsAuthenticationEnabled",
            "GetServerPushEvents",
            "GetPendingIdentityServiceRegistrationRequestOTP"
        };
    }
}
