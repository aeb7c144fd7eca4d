/*
 * Holds one server connection's settings (connection string, compression and encryption flags,
 * fallback server) and converts them to and from an RS.ini SERVER line. The line constructor
 * parses through IniReader. GetIniServerLine writes the same keys back without the SERVER keyword,
 * which the parser accepts because it adds the keyword itself.
 */
using System;
using System.IO;

namespace QUAVORIX.Utilities
{
	public class ConnectionParameters
	{
		public readonly string Description;
		public string ConnectionString;
		public readonly bool Compressed;
		public readonly bool Encrypted;
		public readonly string FallbackServer;

		public string RealConnectionString;


		public ConnectionParameters()
		{
			this.ConnectionString = string.Empty;
		}
		/// <summary>
		/// Copies description, flags and fallback from originalParameters but uses the new
		/// connection string; with a null originalParameters those fields keep their defaults
		/// (null, false).
		/// </summary>
		public ConnectionParameters(string connectionString, ConnectionParameters originalParameters)
		{
			this.ConnectionString = connectionString;

			if (originalParameters != null)
			{
				this.Description = originalParameters.Description;
				this.Compressed = originalParameters.Compressed;
				this.Encrypted = originalParameters.Encrypted;
				this.FallbackServer = originalParameters.FallbackServer;
			}
		}
		public ConnectionParameters(string description, string connectionString, bool compressed, bool encrypted, string fallbackServer)
		{
			this.Description = description;
			this.ConnectionString = connectionString;
			this.Compressed = compressed;
			this.Encrypted = encrypted;
			this.FallbackServer = fallbackServer;
		}
		/// <summary>
		/// Constructor from RS.ini SERVER line
		/// </summary>
		public ConnectionParameters(string iniServerLine)
		{
			var serverLine = iniServerLine;

			// Prepends the keyword unless the line already starts with SERVER (any case) followed
			// by whitespace or end of line. So "db1 Compressed=Yes" becomes "SERVER db1
			// Compressed=Yes", while "SERVERX" is kept as a value.
			if (!(serverLine.ToUpper().StartsWith("SERVER") && (serverLine.Length == 6 || char.IsWhiteSpace(serverLine[6])))) serverLine = $"SERVER {serverLine}"; // Add fictitious keyword

			using (TextReader tr = new StringReader(serverLine))
			{
				IniReader ini = new IniReader(tr);
				var parameterLine = ini.ReadParam();
				// If parsing yields no SERVER entry, every field keeps its default, including a
				// null ConnectionString.
				if (parameterLine != null && parameterLine.Name == "SERVER")
				{
					this.Compressed = (parameterLine.ValueOf("Compressed", "NO").ToUpper() == "YES");
					this.Encrypted = (parameterLine.ValueOf("Encrypted", "NO").ToUpper() == "YES");
					this.FallbackServer = parameterLine.ValueOf("Fallback", null);
					this.ConnectionString = parameterLine.Parameters[0];
					this.Description = this.ConnectionString;
				}
			}
		}

		/// <summary>
		/// Example: "db1" with Compressed set and Fallback "db2" gives "db1 Compressed=Yes
		/// Fallback=db2"; Description is not written.
		/// </summary>
		public string GetIniServerLine()
		{
			string iniLine = ConnectionString;
			if (Compressed) iniLine += " Compressed=Yes";
			if (Encrypted) iniLine += " Encrypted=Yes";
			if (!string.IsNullOrWhiteSpace(FallbackServer)) iniLine += " Fallback=" + FallbackServer;

			return iniLine;
		}

		public override string ToString()
		{
			if (string.IsNullOrWhiteSpace(RealConnectionString)) return ConnectionString;

			string ret = RealConnectionString;
			if (this.Encrypted || this.Compressed)
			{
				ret += " (";
				if (this.Encrypted) ret += "Encrypted";
				if (this.Compressed) ret += "Compressed";
				ret += ")";
			}

			return ret;
		}
	}
}
