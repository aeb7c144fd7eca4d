using System.Diagnostics;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Threading.Tasks;
using QUAVORIX.Core.DataClasses;
using QUAVORIX.Messaging;
using Xunit;

namespace QUAVORIX.Tests
{
    public class MessagingTests
    {
        [Fact]
        public void SyncMessageIsFramedAndAnsweredBetweenTwoEndpointsOnLoopback()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            try
            {
                int port = ((IPEndPoint)listener.LocalEndpoint).Port;
                Task<string> server = Task.Run(() =>
                {
                    var serverSide = new TcpSocket(listener.AcceptTcpClient());
                    Assert.True(serverSide.ReadMessage("test", 5000, out string request, out TcpSocket.MessageType type));
                    Assert.Equal(TcpSocket.MessageType.Sync, type);
                    Assert.Equal("127.0.0.1", serverSide.RemoteAddress);
                    serverSide.SendMessage("<pong till=\"2\">grüße</pong>", TcpSocket.MessageType.Reply);
                    serverSide.Close();
                    return request;
                });

                var client = new TcpSocket("127.0.0.1", port);
                client.SendMessage("<ping till=\"1\"/>", TcpSocket.MessageType.Sync);
                Assert.True(client.ReadMessage("test", 5000, out string answer, out _));
                client.Close();

                Assert.Equal("<ping till=\"1\"/>", server.Result);
                Assert.Equal("<pong till=\"2\">grüße</pong>", answer);
            }
            finally
            {
                listener.Stop();
            }
        }

        [Fact]
        public void MessageServiceNodeRegistersAnotherNodeAndSendsItAMessageOnLoopback()
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int portB = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            // Static protocol, silent start, no registration timer: no UDP at all, only TCP between 127.0.0.1 and 127.0.0.2.
            var a = new MessageService(1, "T1", "Till 1", "1.0", 1, "S1", "Shop", IPAddress.Parse("127.0.0.1"), portB + 1, IPAddress.Loopback, 0, MSPNodeType.Server, false);
            var b = new MessageService(2, "T2", "Till 2", "1.0", 1, "S1", "Shop", IPAddress.Parse("127.0.0.2"), portB, IPAddress.Loopback, 0, MSPNodeType.MobileDevice, false);
            string received = null, sender = null;
            var arrived = new ManualResetEventSlim();
            b.TcpSyncMessageReceived += (string message, out string answer, string ipAddress) => answer = message.StartsWith("<get-registration") ? b.XmlNodeInfo : "";
            b.TcpMessageReceived += (message, ipAddress) => { received = message; sender = ipAddress; arrived.Set(); };
            Assert.True(b.Start(P2PProtocolType.StaticIPV4, true, false));
            try
            {
                string addressB = "127.0.0.2:" + portB;
                var watch = Stopwatch.StartNew();
                while (!a.NodeRegistrationQuery(addressB, true, true, false) && watch.ElapsedMilliseconds < 10000)
                    Thread.Sleep(100);
                var queue = Assert.Single(a.ActiveQueues);
                Assert.Equal("T2", queue.TillCode);
                Assert.Equal(MSPNodeType.MobileDevice, queue.NodeType);

                a.SendMessage("<hello till=\"1\"/>", "hello");
                Assert.True(arrived.Wait(10000));
                Assert.Equal("<hello till=\"1\"/>", received);
                Assert.Equal("127.0.0.1", sender);
            }
            finally
            {
                b.Stop();
            }
        }
    }
}
