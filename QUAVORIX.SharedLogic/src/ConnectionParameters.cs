/*
 * Holds the settings for one server connection and converts them to and from a single INI-style
 * SERVER line. Instances come from explicit values, a copy that swaps in a new connection string,
 * or parsing a line through IniReader. GetIniServerLine writes the connection string back with the
 * Compressed and Encrypted flags. Only ConnectionString can change after construction.
 */
using System.IO;
using QUAVORIX.Utilities;

namespace QUAVORIX.SharedLogic
{
    public class ConnectionParameters
    {
        public readonly string Description;
        public string ConnectionString;
        public readonly bool Compressed;
        public readonly bool Encrypted;
        public readonly string FallbackServer;
        public readonly string ReportsDbAlias;

        public ConnectionParameters()
        {
            ConnectionString = string.Empty;
        }

        /// <summary>
        /// Copies every other field from originalParameters; when it is null those fields keep
        /// their defaults of null strings and false flags.
        /// </summary>
        public ConnectionParameters(string connectionString, ConnectionParameters originalParameters)
        {
            ConnectionString = connectionString;
            if (originalParameters != null)
            {
                Description = originalParameters.Description;
                Compressed = originalParameters.Compressed;
                Encrypted = originalParameters.Encrypted;
                FallbackServer = originalParameters.FallbackServer;
                ReportsDbAlias = originalParameters.ReportsDbAlias;
            }
        }

        public ConnectionParameters(string description, string connectionString, bool compressed, bool encrypted, string fallbackServer, string reportsDbAlias)
        {
            Description = description;
            ConnectionString = connectionString;
            Compressed = compressed;
            Encrypted = encrypted;
            FallbackServer = fallbackServer;
            ReportsDbAlias = reportsDbAlias;
        }

        public ConnectionParameters(string iniServerLine)
        {
            string lineToRead = iniServerLine;
            // Prefixes "SERVER " unless the line already starts with that word in any case,
            // followed by whitespace or the end of the line. For example "db1 Compressed=Yes"
            // becomes "SERVER db1 Compressed=Yes", while "SERVERX" is also prefixed.
            if (!(lineToRead.ToUpper().StartsWith("SERVER") && (lineToRead.Length == 6 || char.IsWhiteSpace(lineToRead[6]))))
            {
                lineToRead = string.Format("SERVER {0}", iniServerLine);
            }
            using (TextReader txt = new StringReader(lineToRead))
            {
                var iniValue = new IniReader(txt).ReadParam();
                // If parsing yields nothing or another name, every field stays at its default,
                // including a null ConnectionString.
                if (iniValue != null && iniValue.Name == "SERVER")
                {
                    // A flag is true only when its value is "YES" in any case; a missing key
                    // counts as "NO".
                    Compressed = iniValue.ValueOf("Compressed", "NO").ToUpper() == "YES";
                    Encrypted = iniValue.ValueOf("Encrypted", "NO").ToUpper() == "YES";
                    FallbackServer = iniValue.ValueOf("Fallback");
                    // The first positional parameter is both connection string and description;
                    // ReportsDbAlias is never set here.
                    ConnectionString = iniValue.Parameters[0];
                    Description = ConnectionString;
                }
            }
        }

        /// <summary>
        /// Fallback, description and alias are not written out, so parsing this output back leaves
        /// FallbackServer unset.
        /// </summary>
        public string GetIniServerLine()
        {
            string result = ConnectionString;
            if (Compressed)
            {
                result += " Compressed=Yes";
            }
            if (Encrypted)
            {
                result += " Encrypted=Yes";
            }
            return result;
        }
    }
}
