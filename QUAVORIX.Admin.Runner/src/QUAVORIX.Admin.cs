/*
 * Entry point that sets up the Windows alias manager, then starts the admin application with the
 * command-line arguments.
 */
using System;
using System.Windows.Forms;

namespace QUAVORIX.Admin
{
    public class RunnerClass
    {
        private const bool isZMenu = false;

        /// <summary>
        /// Hauptpunkt für die Anwendung.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            Utilities.Win.AliasManagerWin.SetupAliasManager();
            // Runs only after the alias setup; the constant isZMenu fixes the second argument to
            // false.
            Admin.ApplicationStart(args, isZMenu, false);
        }

    }
}
