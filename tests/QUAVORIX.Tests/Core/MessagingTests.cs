using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;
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
    }
}
