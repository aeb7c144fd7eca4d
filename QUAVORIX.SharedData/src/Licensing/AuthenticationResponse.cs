/*
 * Wraps a success flag and a result string exchanged as JSON. The string constructor reads them,
 * defaulting to false and null when a field or the whole string is missing, and JsonString writes
 * them back.
 */
using System;
using System.Collections.Generic;
using QUAVORIX.Serialization.JSONs;

namespace QUAVORIX.SharedData.Licensing
{
    public class AuthenticationResponse
    {
        public bool Success { get; set; }
        public string Result { get; set; }

        public AuthenticationResponse() { }

        public AuthenticationResponse(string jsonString)
        {
            if (jsonString != null)
            {
                var jo = JsonExtensions.FromStringToJsonObject(jsonString);
                Success = jo.ContainsField("success") ? jo.GetBool("success") : false;
                Result = jo.ContainsField("result") ? jo.GetString("result", null) : null;
            }
        }

        public string JsonString
        {
            get
            {
                // bool.ToString gives "True" or "False", so ToLower produces the lower-case "true"
                // or "false" used on the wire.
                return new Dictionary<string, string>
                {
                    ["success"] = Success.ToString().ToLower(),
                    ["result"] = Result,
                }.ToStringJson();
            }
        }
    }
}
