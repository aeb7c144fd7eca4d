/*
 * Loads the SQLite.Unicode native extension into a Microsoft.Data.Sqlite connection. Candidate
 * paths are tried in order. The first path that exists and that the platform loader accepts is
 * registered through sqlite3_unicode_init, and the method returns true. If no path passes, nothing
 * is registered and it returns false.
 */
#nullable enable

namespace QUAVORIX.SQLite.Unicode
{
    using System;
    using System.IO;
    using Microsoft.Data.Sqlite;
    using SQLitePCL;

    public static class SqliteExtensions
    {
        private const string SQLiteLibraryName = "SQLite.Unicode";
        private const string SQLiteEntryPoint = "sqlite3_unicode_init";

        /// <summary>
        /// Load the custom `SQLite.Unicode` extension library.
        /// </summary>
        /// 
        /// <param name="connection">SQLite connection to load the extension to.</param>
        public static Boolean LoadUnicodeExtensions(this SqliteConnection connection)
        {
            NativeLibraryInformation nativeLibraryInformation = new NativeLibraryInformation();

            foreach (String path in nativeLibraryInformation.GetPossibilities(SQLiteLibraryName))
                if (File.Exists(path) && nativeLibraryInformation.TryLoad(path)) {
                    // Exceptions from LoadExtension are not caught here, so they reach the caller.
                    LoadExtensionInternal(connection, path);
                    return true;
                }

            return false;
        }

        private static void LoadExtensionInternal(SqliteConnection connection, String libraryName) =>
            connection.LoadExtension(libraryName, SQLiteEntryPoint);
    }
}
