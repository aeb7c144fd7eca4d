namespace QUAVORIX.FrontEnd.BusinessLogic.Managers.DatabaseManager
{
    /// <summary>
    /// The time server an <see cref="SNTPClient"/> asks: a host name or address on the SNTP port.
    /// </summary>
    public class RemoteSNTPServer
    {
        public const int Port = 123;

        public string HostName { get; }

        public RemoteSNTPServer(string hostName)
        {
            HostName = hostName;
        }
    }
}
