/*
 * Holds a token parsed from JSON and judges whether it is still usable from the local time the
 * object was built, not from the expires_on text. The constructor stamps that time when Newtonsoft
 * creates the object, so the lifetime counts from deserialization.
 */
using Newtonsoft.Json;
using System;

namespace Plugin.Obrolix.Consumer.DataClasses
{
    public class Auth
    {
        private string _currentToken;
        private readonly DateTime _createdOn;

        [JsonProperty("token_type")]
        public string Token_type { get; set; }

        [JsonProperty("expires_in")]
        public long Expires_in { get; set; }

        [JsonProperty("expires_on")]
        public string Expires_on { get; set; }

        public DateTime TokenExpireDateTime => _createdOn.AddSeconds(Expires_in - 30); // 30 seconds removed from expiration to take creation API frontend trans time and https latency

        [JsonProperty("access_token")]
        public string Access_token
        {
            get => _currentToken;
            set => _currentToken = value;
        }

        public Auth()
        {
            _createdOn = DateTime.Now;
        }

        public bool IsValid()
        {
            // Example: expires_in 3600 and creation at 10:00:00 give an expiry of 10:59:30, and
            // IsValid is true only strictly before that moment.
            return TokenExpireDateTime.CompareTo(DateTime.Now) > 0 ? true : false;
        }
    }
}
