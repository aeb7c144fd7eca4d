using System;
using System.Net.Sockets;

namespace QUAVORIX.FrontEnd.BusinessLogic.Managers.DatabaseManager
{
    /// <summary>
    /// Asks a time server for its time with one SNTP request (RFC 4330); the local clock is not
    /// changed.
    /// </summary>
    public class SNTPClient
    {
        public class QueryResult
        {
            public bool Succeeded { get; internal set; }
        }

        public RemoteSNTPServer RemoteSNTPServer { get; set; }

        /// <summary>
        /// How long to wait for the answer, in milliseconds.
        /// </summary>
        const int Timeout = 3000;

        /// <summary>
        /// Succeeds when the server answers in time with a server-mode reply carrying a transmit
        /// time. With requireSynchronizedServer the answer must also come from a synchronized server
        /// (no alarm leap indicator, stratum 1 to 15).
        /// </summary>
        public QueryResult QueryServer(bool requireSynchronizedServer)
        {
            var result = new QueryResult();
            if (RemoteSNTPServer == null || string.IsNullOrEmpty(RemoteSNTPServer.HostName))
            {
                return result;
            }
            try
            {
                using (var udp = new UdpClient())
                {
                    udp.Client.ReceiveTimeout = Timeout;
                    udp.Connect(RemoteSNTPServer.HostName, RemoteSNTPServer.Port);
                    var request = new byte[48];
                    request[0] = 0x1B; // leap indicator 0, version 3, mode 3 (client)
                    udp.Send(request, request.Length);
                    System.Net.IPEndPoint remote = null;
                    byte[] reply = udp.Receive(ref remote);
                    if (reply.Length < 48 || (reply[0] & 0x07) != 4)
                    {
                        return result;
                    }
                    ulong seconds = ((ulong)reply[40] << 24) | ((ulong)reply[41] << 16) | ((ulong)reply[42] << 8) | reply[43];
                    if (seconds == 0)
                    {
                        return result;
                    }
                    int leap = reply[0] >> 6;
                    int stratum = reply[1];
                    if (requireSynchronizedServer && (leap == 3 || stratum < 1 || stratum > 15))
                    {
                        return result;
                    }
                    result.Succeeded = true;
                }
            }
            catch (SocketException)
            {
                // Unknown host, refused or no answer in time: the query did not succeed.
            }
            return result;
        }
    }
}
