/*
 * Holds the string names shared by the authentication code. These are the fields of a
 * client-credentials token request and its reply, the custom HTTP header names used on JSON-RPC
 * calls, and the service method names that may be called without authentication.
 */
using System.Collections.Generic;

namespace QUAVORIX.Admin.Server.Authentication
{
    public class AuthenticationConstants
    {
        /// <summary>
        /// These are the path and form field names of a client-credentials token request; "error"
        /// names the field that marks a failed reply.
        /// </summary>
        public const string EndPointForJWTToken = "/connect/token";
        public const string ClientCredentialFlow = "client_credentials";
        public const string GrantType = "grant_type";
        public const string ClientId = "client_id";
        public const string ClientSecret = "client_secret";
        public const string AccessToken = "access_token";
        public const string ErrorPayload = "error";

        /// <summary>
        /// These header names carry the database alias, the client's token, the security server
        /// address and the token validation result.
        /// </summary>
        public const string JsonRpcHeaderDbAlias = "QUAVORIX-dbalias";
        public const string AuthHeaderClientJWT = "Authentication";
        public const string AuthHeaderSecurityServerUrl = "QUAVORIX-Security-Server";
        public const string AuthHeaderJwtValidationResult = "QUAVORIX-Jwt-Validation";

        public const string IdentityService = "IdentityService";

        /// <summary>
        /// The list is static and readonly but still mutable, so an Add or Remove anywhere changes
        /// it for every caller.
        /// </summary>
        public static readonly List<string> UnprotectedMethods = new List<string> {"GetDatabaseUtcDate", 
                                                                                   "SetTillPublicKey", 
                                                                                   "GetUrlIdentityService",
                                                                                   "IsAuthenticationEnabled",
                                                                                   "GetServerPushEvents",
                                                                                   "GetPendingIdentityServiceRegistrationRequestOTP",
                                                                                   "IntroduceMyself",
                                                                                   "IsDatabaseReadonly",
                                                                                   "GetRunningServerVersions",
                                                                                   "Ping"};

    }
}
