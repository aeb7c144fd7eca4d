namespace QUAVORIX.Utilities
{
    /// <summary>
    /// An (S)NTP server: its host name or address and UDP port.
    /// </summary>
    public class RemoteSNTPServer
    {
        public const int DefaultPort = 123;

        public string HostNameOrAddress { get; }

        public int Port { get; }

        public RemoteSNTPServer(string hostNameOrAddress, int port = DefaultPort)
        {
            HostNameOrAddress = hostNameOrAddress;
            Port = port;
        }
    }
}
