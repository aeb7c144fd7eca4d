/*
 * Carries a licensing login exchange in both directions. A client fills user, key and an optional
 * module map and sends JsonRequest, while the JsonObject constructor rebuilds an instance from
 * received JSON, reading only the fields that are present. JsonResponse writes the server-side
 * flags and error message. IsServerError is derived from ErrorMessage rather than stored, so the
 * isservererror field is written but never read back.
 */
using System;
using System.Collections.Generic;
using QUAVORIX.Serialization.JSONs;
using QUAVORIX.Utilities;

namespace QUAVORIX.SharedData.Licensing
{
    [Serializable()]
    public class AuthenticationLoginData
    {
        public string User { get; set; }
        public string Key { get; set; }
        public string CodeB { get; set; }
        public IDictionary<string, string> InternalLicenseModules { get; set; }
        public bool UserExists { get; set; }
        public bool RemoteAssistanceEnabled { get; set; }
        public bool InternalLicenseEnabled { get; set; }
        public string ErrorMessage { get; set; }
        /// <summary>
        /// An empty string still counts as a server error; only null means none.
        /// </summary>
        public bool IsServerError { get { return ErrorMessage != null; } }

        public AuthenticationLoginData() { }

        public AuthenticationLoginData(string user, string key)
        {
            User = user;
            Key = key;
        }

        public AuthenticationLoginData(JsonObject data)
        {
            if (data.ContainsField("user"))
            {
                User = data.GetString("user", null);
            }
            if (data.ContainsField("key"))
            {
                Key = data.GetString("key", null);
            }
            if (data.ContainsField("codeb"))
            {
                CodeB = data.GetString("codeb", null);
            }
            if (data.ContainsField("exists"))
            {
                // Only the exact lower-case string "true" sets a flag; "True" or any other value
                // leaves it false.
                UserExists = data.GetString("exists", null) == "true";
            }
            if (data.ContainsField("remoteassistance"))
            {
                RemoteAssistanceEnabled = data.GetString("remoteassistance", null) == "true";
            }
            if (data.ContainsField("internallicense"))
            {
                InternalLicenseEnabled = data.GetString("internallicense", null) == "true";
            }
            if (data.ContainsField("internal-license-modules"))
            {
                string rawData = data.GetString("internal-license-modules", null);
                // The module map travels as a JSON string nested inside the outer object, matching
                // how JsonRequest encodes it.
                InternalLicenseModules = rawData.FromSimpleStringJsonToDictionary();
            }
            if (data.ContainsField("errormessage"))
            {
                ErrorMessage = data.GetString("errormessage", null);
            }
        }

        /// <summary>
        /// Turns a plain password into the value expected in Key by hashing it with HashBase64 and
        /// the fixed argument shown.
        /// </summary>
        public static string GetKeyFromPass(string pass)
        {
            return pass.HashBase64("<AUTHORIZATION-HASH-KEY>");
        }

        public string JsonRequest
        {
            get
            {
                var res = new Dictionary<string, string>
                {
                    ["user"] = User,
                    ["key"] = Key,
                    ["codeb"] = CodeB,
                };
                // The modules entry is left out entirely when no map is set, so the receiver's
                // ContainsField check skips it.
                if (InternalLicenseModules != null)
                {
                    res["internal-license-modules"] = InternalLicenseModules.ToStringJson();
                }
                return res.ToStringJson();
            }
        }

        public string JsonResponse
        {
            get
            {
                // Key, CodeB and the module map are not part of the response, so a receiver
                // rebuilding from it gets them as null.
                return new Dictionary<string, string>
                {
                    ["user"] = User,
                    ["exists"] = UserExists ? "true" : "false",
                    ["remoteassistance"] = RemoteAssistanceEnabled ? "true" : "false",
                    ["internallicense"] = InternalLicenseEnabled ? "true" : "false",
                    ["isservererror"] = IsServerError ? "true" : "false",
                    ["errormessage"] = ErrorMessage,
                }.ToStringJson();
            }
        }
    }
}
