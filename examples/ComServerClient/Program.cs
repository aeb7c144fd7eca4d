using System;
using QUAVORIX.ComServer;

namespace ComServerClient
{
    /// <summary>
    /// Does what a COM client of the ComServer does: creates a Database, opens a Session on a database
    /// alias (or "alias@http://host:port" for a remote server) and reads a Table row by row.
    /// Usage: ComServerClient.exe [connection] [sql]; default: alias QUAVORIX, the shops table.
    /// </summary>
    internal static class Program
    {
        private static int Main(string[] args)
        {
            string connection = args.Length > 0 ? args[0] : "QUAVORIX";
            string sql = args.Length > 1 ? args[1] : "SELECT id, code, description FROM shops ORDER BY id";
            try
            {
                Session session = new Database().CreateSession(connection);
                Console.WriteLine("Database type: " + session.DatabaseType);
                Table table = session.SelectTable(sql);
                for (int i = 0; i < table.FieldCount; i++)
                {
                    Console.Write((i > 0 ? "\t" : "") + table.FieldName(i));
                }
                Console.WriteLine();
                for (bool found = table.GoFirst(); found; found = table.GoNext())
                {
                    for (int i = 0; i < table.FieldCount; i++)
                    {
                        Console.Write((i > 0 ? "\t" : "") + table.FieldValue(i));
                    }
                    Console.WriteLine();
                }
                Console.WriteLine(table.RecordCount + " record(s)");
                session.Disconnect();
                return 0;
            }
            catch (Exception ex)
            {
                Console.Error.WriteLine(ex.Message);
                return 1;
            }
        }
    }
}
