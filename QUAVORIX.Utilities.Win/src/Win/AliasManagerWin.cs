using System;
using System.IO;
using QUAVORIX.DbHelper;

namespace QUAVORIX.Utilities.Win
{
    /// <summary>
    /// Points the alias manager at the program's alias file: dbaliases.config beside the
    /// executable, else the one in the machine's common application data folder.
    /// </summary>
    public static class AliasManagerWin
    {
        public const string AliasFileName = "dbaliases.config";

        public static void SetupAliasManager()
        {
            var besideProgram = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, AliasFileName);
            AliasManager.DbAliasesFilename = File.Exists(besideProgram)
                ? besideProgram
                : Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "QUAVORIX", AliasFileName);
        }
    }
}
