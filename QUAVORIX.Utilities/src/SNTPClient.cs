using System;
using System.Net;
using System.Net.Sockets;

namespace QUAVORIX.Utilities
{
    /// <summary>
    /// Asks an SNTP server for its time (one client request over UDP, RFC 4330).
    /// </summary>
    public class SNTPClient
    {
        public RemoteSNTPServer RemoteSNTPServer { get; set; }

        /// <summary>Milliseconds to wait for the answer.</summary>
        public int Timeout { get; set; } = 5000;

        /// <summary>
        /// The outcome of a query: Succeeded with the server's time (UTC), or the error.
        /// </summary>
        public class QueryServerResult
        {
            public bool Succeeded;
            public DateTime ServerTimeUtc;
            public Exception Error;
        }

        /// <summary>
        /// Sends the request and reads the answer. A valid answer comes from a server (mode 4)
        /// with a stratum from 1 to 15. With <paramref name="waitForAnswer"/> false the wait is
        /// cut to one second.
        /// </summary>
        public QueryServerResult QueryServer(bool waitForAnswer)
        {
            var result = new QueryServerResult();
            try
            {
                var request = new byte[48];
                request[0] = 0x1B; // version 3, client mode
                using (var udp = new UdpClient())
                {
                    udp.Client.ReceiveTimeout = waitForAnswer ? Timeout : Math.Min(Timeout, 1000);
                    udp.Connect(RemoteSNTPServer.HostNameOrAddress, RemoteSNTPServer.Port);
                    udp.Send(request, request.Length);
                    var endPoint = new IPEndPoint(IPAddress.Any, 0);
                    byte[] answer = udp.Receive(ref endPoint);
                    int stratum = answer.Length >= 48 ? answer[1] : 0;
                    result.Succeeded = answer.Length >= 48 && (answer[0] & 0x7) == 4 && stratum >= 1 && stratum <= 15;
                    if (result.Succeeded)
                    {
                        ulong seconds = (ulong)answer[40] << 24 | (ulong)answer[41] << 16 | (ulong)answer[42] << 8 | answer[43];
                        ulong fraction = (ulong)answer[44] << 24 | (ulong)answer[45] << 16 | (ulong)answer[46] << 8 | answer[47];
                        result.ServerTimeUtc = new DateTime(1900, 1, 1, 0, 0, 0, DateTimeKind.Utc)
                            .AddSeconds(seconds).AddMilliseconds(fraction * 1000.0 / 0x100000000L);
                    }
                }
            }
            catch (Exception ex)
            {
                result.Error = ex;
            }
            return result;
        }
    }
}
