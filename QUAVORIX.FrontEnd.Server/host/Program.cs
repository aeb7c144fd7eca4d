using QUAVORIX.DbHelper;

namespace QUAVORIX.ServerService
{
    /// <summary>
    /// The front-end server program: /console runs it in the terminal until Enter is pressed,
    /// /install and /uninstall register it as a Windows service, no argument runs it as the service.
    /// </summary>
    internal static class Program
    {
        private static int Main(string[] args)
        {
            return ServiceSupport.InitService(args, typeof(ServerService));
        }
    }
}
