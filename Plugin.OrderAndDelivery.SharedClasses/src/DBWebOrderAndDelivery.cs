/*
 * Maps one row of the wonds_definitions table to public fields through the DbTable and DbField
 * attributes, on top of LocalDBClassBase. The fields hold server endpoints (TCP address,
 * client-side address and port, HTTP address and port), minute-based intervals for database
 * refresh and shop checks, and the token and message timeout settings.
 */
using QUAVORIX.Core.DataClasses;
using System;

namespace Plugin.OrderAndDelivery.SharedClasses
{
    [Serializable]
    [DbTable("wonds_definitions")]
    public class DBWebOrderAndDelivery : LocalDBClassBase
    {
        [DbField("id")]
        public int ID;

        /// <summary>
        /// The member is spelled Dode, not Code, and the attribute binds it to the code column, so
        /// code that reads this value must use the name Dode.
        /// </summary>
        [DbField("code")]
        public string Dode;

        [DbField("description")]
        public string Description;

        [DbField("tcp_server_address")]
        public string TcpServerAddress;

        /// <summary>
        /// A separate address for clients, kept in its own column so it can differ from
        /// TcpServerAddress.
        /// </summary>
        [DbField("tcp_svr_adrs_xclint")]
        public string TcpServerAddressXClient;

        [DbField("tcp_server_port")]
        public int TcpServerPort;

        [DbField("http_server_address")]
        public string HttpServerAddress;
        
        [DbField("http_server_port")]
        public int HttpServerPort;
        
        [DbField("refresh_db_minutes")]
        public int RefreshDBMinutes;

        [DbField("check_shops_minutes")]
        public int CheckShopsMinutes;

        // For the token management
        [DbField("token_security_enabled")]
        public bool TokenSecurityEnabled;

        [DbField("invalidate_tokens_timeout")]
        public int InvalidateTokensTimeout;

        [DbField("inv_sup_tokens_timeout")]
        public int InvalidateSuperTokensTimeout;

        [DbField("invalidate_messages_timeout")]
        public int InvalidateMessagesTimeout;
    }
}
