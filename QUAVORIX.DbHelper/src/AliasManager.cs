using System;
using System.Collections.Generic;
using System.Data.Common;
using System.IO;
using System.Linq;

namespace QUAVORIX.DbHelper
{
	/// <summary>
	/// Resolves database aliases from the alias file (DbAliasesFilename): one alias a line,
	/// "NAME = connection string", with '#' or ';' starting a comment line. Besides the driver's
	/// own keywords a connection string may hold Provider (a ProviderType name), CommandTimeout
	/// (seconds), UnicodeLiterals and ReadOnly; they are taken out before the driver sees it.
	/// </summary>
	public static class AliasManager
	{
		private static string dbAliasesFilename = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "dbaliases.config");

		public static string DbAliasesFilename
		{
			get { return dbAliasesFilename; }
			set { dbAliasesFilename = value; }
		}

		public class AliasData
		{
			public string ConnectionString;
			public ProviderType Provider = ProviderType.Postgres;
			public int CommandTimeout = -1;
			public bool UnicodeLiterals;
			public bool ReadOnly;

			public AliasData(string connectionString)
			{
				var builder = new DbConnectionStringBuilder { ConnectionString = connectionString ?? "" };
				if (builder.TryGetValue("Provider", out var provider))
					Provider = (ProviderType)Enum.Parse(typeof(ProviderType), Convert.ToString(provider), true);
				if (builder.TryGetValue("CommandTimeout", out var timeout))
					CommandTimeout = Convert.ToInt32(timeout);
				if (builder.TryGetValue("UnicodeLiterals", out var unicode))
					UnicodeLiterals = IsTrue(unicode);
				if (builder.TryGetValue("ReadOnly", out var readOnly))
					ReadOnly = IsTrue(readOnly);
				foreach (var keyword in new[] { "Provider", "CommandTimeout", "UnicodeLiterals", "ReadOnly" })
					builder.Remove(keyword);
				ConnectionString = builder.ConnectionString;
			}

			private static bool IsTrue(object value)
			{
				var text = Convert.ToString(value).Trim();
				return text == "1" || text.Equals("true", StringComparison.OrdinalIgnoreCase) || text.Equals("yes", StringComparison.OrdinalIgnoreCase);
			}
		}

		/// <summary>
		/// The alias's data, or null when the file holds no such alias (names ignore case).
		/// </summary>
		public static AliasData AliasResolution(string dbAlias)
		{
			return ReadAliases().TryGetValue(dbAlias ?? "", out var connectionString) ? new AliasData(connectionString) : null;
		}

		public static bool IsValidAlias(string dbAlias)
		{
			return ReadAliases().ContainsKey(dbAlias ?? "");
		}

		public static List<string> GetAllAliases()
		{
			return ReadAliases().Keys.ToList();
		}

		private static Dictionary<string, string> ReadAliases()
		{
			var aliases = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
			if (!File.Exists(DbAliasesFilename))
				return aliases;
			foreach (var raw in File.ReadAllLines(DbAliasesFilename))
			{
				var line = raw.Trim();
				int separator = line.IndexOf('=');
				if (line.Length == 0 || line[0] == '#' || line[0] == ';' || separator <= 0)
					continue;
				aliases[line.Substring(0, separator).Trim()] = line.Substring(separator + 1).Trim();
			}
			return aliases;
		}
	}
}
