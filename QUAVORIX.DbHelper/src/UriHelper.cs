using System;
using System.Data;
using System.Linq;
using QUAVORIX.Core.Debug;

namespace QUAVORIX.DbHelper
{
    public static class UriHelper
    {
        /// <summary>
        /// The names double as scheme text: GetProtocol matches them literally, and a trailing 'c'
        /// is the compressed form that NomalizeConnectionString strips. nettcp stands for the
        /// scheme net.tcp, and NONE shares the value of notIdentified.
        /// </summary>
        public enum ProtocolTypesEnum
        {
            notIdentified,
            tcp,
            tcpc,
            http,
            httpc,
            https,
            httpsc,
            jhttp,
            jhttps,
            jhttpc,
            jhttpsc,
            nettcp,
            NONE = notIdentified
        }

        public static void NomalizeConnectionString(string connectionString, out string dbAlias, out string serverUri, out bool compressed, out int timeout)
        {
            compressed = false;
            timeout = -1;

            string protocol = "";

            var prefixIndex = connectionString.LastIndexOf('@');
            if (prefixIndex >= 0)
            {
                string host;
                string port = "9090";
                string newConnectionString = connectionString.Substring(prefixIndex + 1).ToLower();
                dbAlias = connectionString.Substring(0, prefixIndex);

                prefixIndex = newConnectionString.IndexOf("://", System.StringComparison.Ordinal);
                if (prefixIndex > 0)
                {
                    protocol = newConnectionString.Substring(0, prefixIndex);
                    newConnectionString = newConnectionString.Substring(prefixIndex + 3);
                }

                //Proper protocol identification
                if (protocol != "http" &&
                    protocol != "httpc" &&
                    protocol != "tcpc" &&
                    protocol != "jhttp" &&
                    protocol != "jhttps" &&
                    protocol != "jhttpc" &&
                    protocol != "jhttpsc" &&
                    protocol != "net.tcp" &&
                    protocol != "https" &&
                    protocol != "httpsc")
                {
                    // Any scheme outside this list, including none at all and "nettcp", becomes
                    // tcp.
                    protocol = "tcp";
                }

                prefixIndex = newConnectionString.LastIndexOf(",", System.StringComparison.Ordinal);
                if (prefixIndex > 0)
                {
                    // The text after the last comma must be an integer; anything else throws
                    // FormatException out of this method.
                    timeout = Convert.ToInt32(newConnectionString.Substring(prefixIndex + 1));
                    newConnectionString = newConnectionString.Substring(0, prefixIndex);
                }

                prefixIndex = newConnectionString.LastIndexOf(":", System.StringComparison.Ordinal);
                if (prefixIndex > 0)
                {
                    port = newConnectionString.Substring(prefixIndex + 1);
                    host = newConnectionString.Substring(0, prefixIndex);
                }
                else
                {
                    host = newConnectionString;
                }

                if (protocol.EndsWith("c"))
                {
                    compressed = true;
                    protocol = protocol.Substring(0, protocol.Length - 1);
                }
                serverUri = protocol + "://" + host + ":" + port;
               
            }
            else
            {
                serverUri = "";
                dbAlias = connectionString;
            }

            // A slash left after the port, as in "srv:8080/", is trimmed.
            if (serverUri.EndsWith("/"))
            {
                serverUri = serverUri.Substring(0, serverUri.Length - 1);
            }

            dbAlias = dbAlias.ToLower();
        }

        public static string GetHostname(string url)
        {
            var index = url.IndexOf("@", System.StringComparison.Ordinal);
            if (index > 0)
            {
                url = url.Substring(index + 1);
            }

            index = url.IndexOf("://", System.StringComparison.Ordinal);
            if (index > 0)
            {
                url = url.Substring(index + 3);
            }

            index = url.IndexOf(":", System.StringComparison.Ordinal);
            if (index > 0)
            {
                url = url.Substring(0, index);
            }

            return url;
        }

        public static string GetProtocol(string connectionString)
        {
            var result = ProtocolTypesEnum.notIdentified.ToString();
            connectionString = connectionString.ToLower();
            if (connectionString.Contains("@") && !connectionString.Contains("://"))
                result = ProtocolTypesEnum.tcp.ToString();
            else
            {
                foreach (var protocol in Enum.GetNames(typeof(ProtocolTypesEnum)))
                {
                    if (connectionString.Contains("@" + protocol + "://"))
                    {
                        result = protocol;
                        break;
                    }
                    if (connectionString.Contains("@net.tcp://"))
                    {
                        result = "net.tcp";
                        break;
                    }
                }
            }

            return result;
        }

        public static string ReplaceProtocol(string connectionString, string oldProtocol, string newProtocol)
        {
            var newConnectionString = connectionString;
            if (oldProtocol != newProtocol && !string.IsNullOrWhiteSpace(newProtocol))
            {
                if (!newConnectionString.Contains("@"))
                {
                    newConnectionString += "@";
                }
                if ((oldProtocol == ProtocolTypesEnum.tcp.ToString() || oldProtocol == ProtocolTypesEnum.notIdentified.ToString()) && !connectionString.ToLower().Contains("@tcp://"))
                {
                    newConnectionString = newConnectionString.ToLower().Replace("@", "@" + newProtocol + "://");
                }
                else
                {
                    newConnectionString = newConnectionString.ToLower().Replace("@" + oldProtocol + "://", "@" + newProtocol + "://");
                }

                newConnectionString = newConnectionString.Replace("nettcp", "net.tcp");
            }

            return newConnectionString;
        }

        public static string GetPort(string connectionString)
        {
            var result = "";
            var startIndex = connectionString.Substring(connectionString.IndexOf("://") + 3);
            if (startIndex.Contains(":"))
            {
                startIndex = startIndex.Substring(startIndex.IndexOf(":") + 1);
                if (startIndex.Contains("/"))
                    startIndex = startIndex.Substring(0, startIndex.IndexOf("/"));
                try
                {
                    Convert.ToInt32(startIndex); // test if port is numeric
                    result = startIndex;
                }
                catch (System.Exception) { }
            }

            return result;
        }

        /// <summary>
        /// Adding a port puts ":newPort" at the end, or before the first '/' after the scheme when
        /// there is a path. Removing deletes ":oldPort", and otherwise ":oldPort" becomes
        /// ":newPort"; both act on every occurrence in the lowercased string.
        /// </summary>
        public static string ReplacePort(string connectionString, string oldPort, string newPort)
        {
            var newConnectionString = connectionString;
            if (oldPort != newPort)
            {
                if (string.IsNullOrWhiteSpace(oldPort) && !string.IsNullOrWhiteSpace(newPort))
                {
                    var urlWithoutPort = "/" + GetUrl(newConnectionString);
                    // GetUrl returns an empty string only when there is no path, so the prefixed
                    // string has length 1 in exactly that case.
                    if (urlWithoutPort.Count() == 1)
                    {
                        newConnectionString = newConnectionString.ToLower() + ":" + newPort;
                    }
                    else
                    {
                        newConnectionString = newConnectionString.ToLower();
                        newConnectionString = newConnectionString.Insert(newConnectionString.IndexOf("/", newConnectionString.IndexOf("://") + 3), ":" + newPort);
                    }
                }
                else if (string.IsNullOrWhiteSpace(newPort) && !string.IsNullOrWhiteSpace(oldPort))
                {
                    newConnectionString = newConnectionString.ToLower().Replace(":" + oldPort, "");
                }
                else
                {
                    newConnectionString = newConnectionString.ToLower().Replace(":" + oldPort, ":" + newPort);
                }
            }

            return newConnectionString;
        }

        /// <summary>
        /// Takes the text after "://", or after '@' when there is no scheme, and stops at the first
        /// ':' or, failing that, the first '/'. With neither '@' nor "://", the whole string is
        /// scanned from its start.
        /// </summary>
        public static string GetHost(string connectionString)
        {
            string startIndex;

            if (connectionString.Contains("://"))
            {
                startIndex = connectionString.Substring(connectionString.IndexOf("://") + 3);
            }
            else
            {
                startIndex = connectionString.Substring(connectionString.IndexOf("@") + 1);
            }
            if (startIndex.Contains(":"))
                startIndex = startIndex.Substring(0, startIndex.IndexOf(":"));
            else if (startIndex.Contains("/"))
                startIndex = startIndex.Substring(0, startIndex.IndexOf("/"));

            return startIndex;
        }

        /// <summary>
        /// A blank old host appends the new one after '@'. Otherwise each occurrence of the old
        /// host in the lowercased string is replaced, the alias included.
        /// </summary>
        public static string ReplaceHost(string connectionString, string oldHost, string newHost)
        {
            var newConnectionString = connectionString;
            if (!string.IsNullOrWhiteSpace(newHost) && oldHost != newHost)
            {
                if (!newConnectionString.Contains("@"))
                {
                    newConnectionString += "@";
                }

                if (string.IsNullOrWhiteSpace(oldHost))
                {
                    newConnectionString += newHost;
                }
                else
                {
                    newConnectionString = newConnectionString.ToLower().Replace(oldHost.ToLower(), newHost);
                }
            }

            return newConnectionString;
        }

        public static string GetUrl(string connectionString)
        {
            var startIndex = "";
            var tempStartIndex = connectionString.Substring(connectionString.IndexOf("://") + 3);
            if (tempStartIndex.Contains("/"))
                startIndex = tempStartIndex.Substring(tempStartIndex.IndexOf("/") + 1);

            return startIndex;
        }

        /// <summary>
        /// Adding a path appends "/newUrl". Clearing it removes the slash after the host and then
        /// the old text. Changing it replaces the last occurrence of the old path, so matching text
        /// earlier in the string, such as in the host, is left alone.
        /// </summary>
        public static string ReplaceUrl(string connectionString, string oldUrl, string newUrl)
        {
            var newConnectionString = connectionString;
            if (oldUrl != newUrl)
            {
                if (string.IsNullOrWhiteSpace(oldUrl)) newUrl = "/" + newUrl;
                else if (string.IsNullOrWhiteSpace(newUrl))
                {
                    // When the path is cleared, the '/' before the path is removed here and the old
                    // path text is removed below.
                    newConnectionString = newConnectionString.Remove(newConnectionString.IndexOf("/", newConnectionString.IndexOf("://") + 3), 1);
                }
                
                if (string.IsNullOrWhiteSpace(oldUrl))
                {
                    newConnectionString += newUrl;
                }
                else
                {
                    newConnectionString = newConnectionString.ToLower();
                    var posUrl = newConnectionString.LastIndexOf(oldUrl.ToLower(), StringComparison.Ordinal);
                    if (posUrl >= 0)
                    {
                        newConnectionString = newConnectionString.Remove(posUrl, oldUrl.Length).Insert(posUrl, newUrl);
                    }
                }
            }

            return newConnectionString;
        }

        /// <summary>
        /// Expects exactly one row with the columns protocol, host, port and url; any other row
        /// count returns false and leaves newConnection untouched. DBNull counts as an empty
        /// string, which leaves protocol and host as they are but removes an existing port or path.
        /// A missing column throws, since that lookup is outside the try.
        /// </summary>
        public static bool ConvertConnection(DataTable adConnectionChange, string oldConnection, ref string newConnection)
        {
            if (adConnectionChange == null || adConnectionChange.Rows.Count != 1) return false;

            var protocol = "";
            var host = "";
            var port = "";
            var url = "";

            if (adConnectionChange.Rows[0]["protocol"] != DBNull.Value)
                protocol = adConnectionChange.Rows[0]["protocol"].ToString();
            if (adConnectionChange.Rows[0]["host"] != DBNull.Value)
                host = adConnectionChange.Rows[0]["host"].ToString();
            if (adConnectionChange.Rows[0]["port"] != DBNull.Value)
                port = adConnectionChange.Rows[0]["port"].ToString();
            if (adConnectionChange.Rows[0]["url"] != DBNull.Value)
                url = adConnectionChange.Rows[0]["url"].ToString();

            newConnection = oldConnection;
            try
            {
                // All old parts are read from the untouched string first; each Replace then
                // searches the string as edited by the steps before it.
                var oldProtocol = GetProtocol(oldConnection);
                var oldHost = GetHost(oldConnection);
                var oldPort = GetPort(oldConnection);
                var oldUrl = GetUrl(oldConnection);

                newConnection = ReplaceProtocol(newConnection, oldProtocol, protocol);
                newConnection = ReplaceHost(newConnection, oldHost, host);
                newConnection = ReplacePort(newConnection, oldPort, port);
                newConnection = ReplaceUrl(newConnection, oldUrl, url);
            }
            catch (Exception e)
            {
                Trace.LogException(e);
                return false;
            }

            return true;
        }
    }
}
