/*
 * Parses a raw argument array into an immutable pair: Arg1 is the first argument lower-cased, and
 * Arg2 is the second argument unchanged when exactly two are given, otherwise null.
 */
namespace QUAVORIX.DbHelper.CommandLine
{
    public class ServiceArgs
    {
        public string Arg1 { get; }
        public string Arg2 { get; }

        private ServiceArgs(string arg1, string arg2)
        {
            this.Arg2 = arg2;
            this.Arg1 = arg1;
        }

        public static ServiceArgs FromCommandLineArguments(string[] args)
        {
            var cmd = "";
            string path_separator = null;

            if (args.Length == 1)
            {
                cmd = args[0].ToLower();
            }
            else if (args.Length == 2)
            {
                cmd = args[0].ToLower();
                path_separator = args[1];
            }
            else
            {
                // With zero or more than two arguments, every argument is ignored: an interactive
                // session gets "/application", otherwise Arg1 stays empty.
                if (System.Environment.UserInteractive)
                {
                    cmd = "/application";
                }
            }

            return new ServiceArgs(cmd, path_separator);
        }
    }
}
