/*
 * Holds the connection settings of one web service profile: endpoint, client credentials, security
 * protocol and timeout, plus a separate endpoint and credentials for training. An instance is
 * filled by hand or from a row carrying the columns selected by
 * SqlQueryBuilder.WebserviceParameters.
 */
namespace Plugin.Obrolix.SharedClasses
{
    using System.Data;
    using System.Net;
    using QUAVORIX.Utilities;

    public class ObrolixSettings
    {
        public string Url { get; set; }

        public string ClientId { get; set; }

        public string ClientSecret { get; set; }

        public SecurityProtocolType SecurityProtocol { get; set; }

        public int Timeout { get; set; }

        public string TrainingUrl { get; set; }

        public string TrainingClientId { get; set; }

        public string TrainingClientSecret { get; set; }

        /// <summary>
        /// Leaves Timeout at zero and the three training fields null.
        /// </summary>
        public ObrolixSettings(string url, string clientId, string clientSecret, SecurityProtocolType securityProtocol)
        {
            Url = url;
            ClientId = clientId;
            ClientSecret = clientSecret;
            SecurityProtocol = securityProtocol;
        }

        public ObrolixSettings()
        {
        }

        /// <summary>
        /// The row must hold every column read below, under these exact names.
        /// </summary>
        public ObrolixSettings(DataRow settings)
        {
            Url = SafeConvert.ToString(settings["url"]);
            ClientId = SafeConvert.ToString(settings["client_id"]);
            ClientSecret = SafeConvert.ToString(settings["client_secret"]);
            // Casting an integer to an enum never throws, so an unknown stored number is kept as
            // is rather than rejected.
            SecurityProtocol = (SecurityProtocolType)SafeConvert.ToInt32(settings["security_protocol"]);
            Timeout = SafeConvert.ToInt32(settings["ws_timeout"]);
            TrainingUrl = SafeConvert.ToString(settings["training_url"]);
            TrainingClientId = SafeConvert.ToString(settings["training_client_id"]);
            TrainingClientSecret = SafeConvert.ToString(settings["training_client_secret"]);
        }
    }
}
