using System;
using System.Data;
using System.Linq;

namespace QUAVORIX.DbHelper
{
    public static class UriHelper
    {
        /// <summary>
        /// GetProtocol searches for each name between "@" and "://". A trailing "c" marks a
        /// compressed variant, which NomalizeConnectionString strips and reports as compressed =
        /// true; nettcp stands for the "net.tcp" scheme text.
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
            nettcp
        }

        public static void NomalizeConnectionString(string connectionString, out string dbAlias, out string serverUri, out bool compressed, out int timeout)
        {
            compressed = false;
            timeout = -1;

            int posAt = connectionString.LastIndexOf('@');
            if (posAt >= 0)
            {
                string protocol = "";
                string host;

                string port = "9090";
                string s = connectionString.Substring(posAt + 1).ToLower();

                dbAlias = connectionString.Substring(0, posAt);

                int pos = s.IndexOf("://", StringComparison.Ordinal);
                if (pos > 0)
                {
                    protocol = s.Substring(0, pos);
                    s = s.Substring(pos + 3);
                }
                // Any scheme outside this list, including a missing one or "nettcp", falls back to
                // "tcp" with the default port 9090.
                if (protocol != "http" && protocol != "httpc" && protocol != "tcpc" && protocol != "jhttp" && protocol != "jhttps" && protocol != "jhttpc" && protocol != "jhttpsc"
                    && protocol != "net.tcp" && protocol != "https" && protocol != "httpsc")
                {
                    protocol = "tcp";
                }

                // The timeout is cut off before the port search so it cannot end up in the port;
                // non-numeric timeout text makes Convert.ToInt32 throw.
                pos = s.LastIndexOf(",", StringComparison.Ordinal);
                if (pos > 0)
                {
                    timeout = Convert.ToInt32(s.Substring(pos + 1));
                    s = s.Substring(0, pos);
                }

                pos = s.LastIndexOf(":", StringComparison.Ordinal);
                if (pos > 0)
                {
                    port = s.Substring(pos + 1);
                    host = s.Substring(0, pos);
                }
                else
                {
                    host = s;
                }
                // Only the protocol is checked for the trailing 'c', so "tcpc" becomes "tcp" and
                // "jhttpsc" becomes "jhttps".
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

            if (serverUri.EndsWith("/"))
            {
                serverUri = serverUri.Substring(0, serverUri.Length - 1);
            }
            dbAlias = dbAlias.ToLower();
        }

        public static string GetHostname(string url)
        {
            var posAt = url.IndexOf("@", StringComparison.Ordinal);
            if (posAt > 0)
            {
                url = url.Substring(posAt + 1);
            }

            var posSlashSlash = url.IndexOf("://", StringComparison.Ordinal);
            if (posSlashSlash > 0)
            {
                url = url.Substring(posSlashSlash + 3);
            }

            var posColon = url.IndexOf(":", StringComparison.Ordinal);
            if (posColon > 0)
            {
                url = url.Substring(0, posColon);
            }

            return url;
        }


        public static string GetProtocol(string connectionString)
        {
            var protocol = ProtocolTypesEnum.notIdentified.ToString();
            connectionString = connectionString.ToLower();

            if (connectionString.Contains("@") && !connectionString.Contains("://"))
            {
                protocol = ProtocolTypesEnum.tcp.ToString();
            }
            else
            {
                foreach (var protocolTypesEnum in Enum.GetNames(typeof(ProtocolTypesEnum)))
                {
                    if (connectionString.Contains("@" + protocolTypesEnum + "://"))
                    {
                        protocol = protocolTypesEnum;
                        break;
                    }
                    if(connectionString.Contains("@net.tcp://"))
                    {
                        protocol = "net.tcp";
                        break;
                    }
                }
            }
            return protocol;
        }

        public static string ReplaceProtocol(string connectionString, string oldProtocol, string newProtocol)
        {
            var result = connectionString;

            if (oldProtocol != newProtocol && !string.IsNullOrWhiteSpace(newProtocol))
            {
                if (!result.Contains("@"))
                {
                    result += "@";
                }
                if ((oldProtocol == ProtocolTypesEnum.tcp.ToString() ||
                     oldProtocol == ProtocolTypesEnum.notIdentified.ToString()) &&
                     !connectionString.ToLower().Contains("@tcp://"))
                {
                    result = result.ToLower().Replace("@", "@" + newProtocol + "://");
                }
                else
                {
                    result = result.ToLower().Replace("@" + oldProtocol + "://", "@" + newProtocol + "://");
                }
                result = result.Replace("nettcp", "net.tcp");
            }
            return result;
        }

        public static string GetPort(string connectionString)
        {
            var result = "";
            var aftersSlashSlash = connectionString.Substring(connectionString.IndexOf("://") + 3);
            if (aftersSlashSlash.Contains(":"))
            {
                var onlyWithPort = aftersSlashSlash.Substring(aftersSlashSlash.IndexOf(":") + 1);
                if (onlyWithPort.Contains("/"))
                {
                    onlyWithPort = onlyWithPort.Substring(0, onlyWithPort.IndexOf("/"));
                }
                try
                {
                    Convert.ToInt32(onlyWithPort);
                    result = onlyWithPort;
                }
                catch(Exception)
                {
                    //doesn't matter
                }
            }
            return result;
        }

        /// <summary>
        /// An empty oldPort means a port is added in front of the path; an empty newPort means
        /// ":oldPort" is removed by plain text replacement on the lowercased string.
        /// </summary>
        public static string ReplacePort(string connectionString, string oldPort, string newPort)
        {
            var result = connectionString;

            if (oldPort != newPort)
            {
                if (string.IsNullOrWhiteSpace(oldPort) && !string.IsNullOrWhiteSpace(newPort))
                {
                    var oldUrl = "/" + GetUrl(result); //Slash is only stud...
                    if (oldUrl.Count() == 1)
                    {
                        result = result.ToLower() + ":" + newPort;
                    }
                    else
                    {
                        result = result.ToLower();
                        result = result.Insert(result.IndexOf("/", result.IndexOf("://") + 3), ":" + newPort);
                    }
                }
                else if (string.IsNullOrWhiteSpace(newPort) && !string.IsNullOrWhiteSpace(oldPort))
                {
                    result = result.ToLower().Replace(":" + oldPort, "");
                }
                else
                {
                    result = result.ToLower().Replace(":" + oldPort, ":" + newPort);
                }
            }
            return result;
        }

        public static string GetHost(string connectionString)
        {
            string result;
            if (connectionString.Contains("://"))
            {
                result = connectionString.Substring(connectionString.IndexOf("://") + 3);
            }
            else
            {
                result = connectionString.Substring(connectionString.IndexOf("@") + 1);
            }

            if (result.Contains(":"))
            {
                result = result.Substring(0, result.IndexOf(":"));
            }
            else if (result.Contains("/"))
            {
                result = result.Substring(0, result.IndexOf("/"));
            }
            return result;
        }

        /// <summary>
        /// A blank or unchanged newHost leaves the input untouched. A blank oldHost appends newHost
        /// after a '@', adding the '@' if needed. Otherwise each case-insensitive match of oldHost
        /// in the lowercased string becomes newHost in its own case.
        /// </summary>
        public static string ReplaceHost(string connectionString, string oldHost, string newHost)
        {
            var result = connectionString;

            if (!string.IsNullOrWhiteSpace(newHost))
            {
                if (oldHost != newHost)
                {
                    if (!result.Contains("@"))
                    {
                        result += "@";
                    }
                    if (string.IsNullOrWhiteSpace(oldHost))
                    {
                        result = result + newHost;
                    }
                    else
                    {
                        result = result.ToLower().Replace(oldHost.ToLower(), newHost);
                    }
                }
            }
            return result;
        }

        public static string GetUrl(string connectionString)
        {
            var result = "";
            var aftersSlashSlash = connectionString.Substring(connectionString.IndexOf("://") + 3);
            if (aftersSlashSlash.Contains("/"))
            {
                result = aftersSlashSlash.Substring(aftersSlashSlash.IndexOf("/") + 1);
            }
            return result;
        }

        public static string ReplaceUrl(string connectionString, string oldUrl, string newUrl)
        {
            var result = connectionString;

            if (oldUrl != newUrl)
            {
                // When there was no path, a leading slash is added before appending. When the new
                // path is empty, the '/' before the path is dropped before the old path is replaced with "".
                if (string.IsNullOrWhiteSpace(oldUrl))
                {
                    newUrl = "/" + newUrl; 
                }
                else if (string.IsNullOrWhiteSpace(newUrl))
                {
                    result = result.Remove(result.IndexOf("/", result.IndexOf("://") + 3), 1);
                }

                if (string.IsNullOrWhiteSpace(oldUrl))
                {
                    result = result + newUrl;
                }
                else
                {
                    result = result.ToLower();
                    var posUrl = result.LastIndexOf(oldUrl.ToLower(), StringComparison.Ordinal);
                    if (posUrl >= 0)
                    {
                        result = result.Remove(posUrl, oldUrl.Length).Insert(posUrl, newUrl);
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Needs exactly one row; a null table or any other row count returns false with
        /// newConnection unchanged. The four columns are read outside the try, so a missing column
        /// throws to the caller. Null cells become empty strings: this keeps the old protocol and
        /// host but removes the port or path.
        /// </summary>
        public static bool ConvertConnection(DataTable adConnectionChange, string oldConnection, ref string newConnection)
        {
            if (adConnectionChange == null || adConnectionChange.Rows.Count != 1)
            {
                return false;
            }

            var protocol = "";
            var host = "";
            var port = "";
            var url = "";

            if (adConnectionChange.Rows[0]["protocol"] != DBNull.Value)
            {
                protocol = adConnectionChange.Rows[0]["protocol"].ToString();
            }
            if (adConnectionChange.Rows[0]["host"] != DBNull.Value)
            {
                host = adConnectionChange.Rows[0]["host"].ToString();
            }
            if (adConnectionChange.Rows[0]["port"] != DBNull.Value)
            {
                port = adConnectionChange.Rows[0]["port"].ToString();
            }
            if (adConnectionChange.Rows[0]["url"] != DBNull.Value)
            {
                url = adConnectionChange.Rows[0]["url"].ToString();
            }

            newConnection = oldConnection;
            try
            {
                var oldProtocol = GetProtocol(oldConnection);
                var oldHost = GetHost(oldConnection);
                var oldPort = GetPort(oldConnection);
                var oldUrl = GetUrl(oldConnection);

                newConnection = ReplaceProtocol(newConnection, oldProtocol, protocol);
                newConnection = ReplaceHost(newConnection, oldHost, host);
                newConnection = ReplacePort(newConnection, oldPort, port);
                newConnection = ReplaceUrl(newConnection, oldUrl, url);
            }
            catch (Exception ex)
            {
                // The exception is logged without a server notice; newConnection keeps the result
                // of the last step that succeeded.
                Core.Debug.Trace.LogException(ex, "", false);
                return false;
            }
            return true;
        }
    }
}
