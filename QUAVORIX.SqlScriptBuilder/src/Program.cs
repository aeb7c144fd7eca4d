using System;
using System.IO;
using QUAVORIX.SqlScriptBuilder.XmlDataClasses;

namespace QUAVORIX.SqlScriptBuilder
{
    /// <summary>
    /// Command-line tool: each .sql file named on the command line (an Oracle script) becomes an
    /// XML schema of the same name; each other file (an XML schema) becomes one name-Type.sql per
    /// database type beside it.
    /// </summary>
    public static class Program
    {
        public static int Main(string[] args)
        {
            if (args.Length == 0)
            {
                Console.WriteLine("Usage: QUAVORIX.SqlScriptBuilder.exe schema.xml|oracle-script.sql ...");
                return 2;
            }
            var dbTypes = new[] { DbTypes.Oracle, DbTypes.SqlServer, DbTypes.DB2, DbTypes.Postgres, DbTypes.SqLite };
            bool disableLengthChecks = false;
            bool ok = true;
            foreach (string fileName in args)
            {
                if (string.Equals(Path.GetExtension(fileName), ".sql", StringComparison.OrdinalIgnoreCase))
                {
                    var converter = new SqlConverter();
                    converter.ParseSqlFile(fileName);
                    converter.CreateXmlFile(Path.ChangeExtension(fileName, ".xml"));
                    continue;
                }
                // Each database type gets its own output file.
                new SqlScriptCreator(fileName, null).ClearOutputFiles(dbTypes);
                foreach (var dbType in dbTypes)
                    ok &= new SqlScriptCreator(fileName, null).CreateFile(dbType, ref disableLengthChecks);
            }
            return ok ? 0 : 1;
        }
    }
}
