/*
 * Turns process arguments into a command (the first argument, lowercased) and an optional file
 * name (the second). With zero or more than two arguments, an interactive session gets
 * "/application" and a non-interactive one an empty command with a null file name.
 */
using System;

namespace QUAVORIX.DbHelper.CommandLine
{
    public class ServiceArgs
    {
        public string Arg1 { get; }
        public string Arg2 { get; }

        private ServiceArgs(string command, string fileName)
        {
            Arg2 = fileName;
            Arg1 = command;
        }

        public static ServiceArgs FromCommandLineArguments(string[] args)
		{
            var command = "";
            string fileName = null;
			if (args.Length == 1)
			{
                command = args[0].ToLower();
            }
            else if (args.Length == 2)
			{
                command = args[0].ToLower();
                fileName = args[1];
			}
            else if (Environment.UserInteractive)
            {
                command = "/application";
            }

            return new ServiceArgs(command, fileName);
		}
    }
}
