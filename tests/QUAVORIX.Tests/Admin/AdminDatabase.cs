using System;
using System.IO;
using QUAVORIX.Admin.Components;
using QUAVORIX.DbHelper;
using QUAVORIX.Utilities;

namespace QUAVORIX.Tests
{
    /// <summary>
    /// The Admin connected to the central PostgreSQL (QUAVORIX_DB_* variables) without a server:
    /// the tables the tests write are copies of the central ones in a throwaway schema put first in
    /// the search path, reached through a database alias of their own.
    /// </summary>
    internal sealed class AdminDatabase : IDisposable
    {
        public readonly string Schema;
        public readonly string Alias;
        private readonly string aliasFile;

        public AdminDatabase(params string[] tables)
        {
            Schema = "adm_" + Guid.NewGuid().ToString("N").Substring(0, 12);
            Alias = "ADMTEST_" + Schema.ToUpper();
            var statements = new string[tables.Length + 1];
            statements[0] = "CREATE SCHEMA " + Schema;
            for (int i = 0; i < tables.Length; i++)
                statements[i + 1] = "CREATE TABLE " + Schema + "." + tables[i] + " (LIKE public." + tables[i] + " INCLUDING ALL)";
            Execute(statements);
            aliasFile = Path.Combine(Path.GetTempPath(), "quavorix-" + Schema + ".config");
            File.WriteAllText(aliasFile, Alias + " = Provider=Postgres;" + TestDatabases.PostgresConnectionString + ";Search Path=" + Schema + ",public\n");
            AliasManager.DbAliasesFilename = aliasFile;
            Globals.BatchMode = true;
            Globals.Operator = null;
            Globals.ConnectionParameter = new ConnectionParameters(Alias, null);
        }

        public void Execute(params string[] statements)
        {
            TestDatabases.Execute(new GenericDbConnection(ProviderType.Postgres, TestDatabases.PostgresConnectionString + ";Search Path=" + (Schema ?? "public") + ",public"), statements);
        }

        public void Dispose()
        {
            TestDatabases.DropPostgresSchema(Schema);
            File.Delete(aliasFile);
        }
    }
}
