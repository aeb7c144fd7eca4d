using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using QUAVORIX.FrontEnd.Server;
using QUAVORIX.Serialization.JSONs;
using Xunit;

namespace QUAVORIX.Tests
{
    public class JsonRpcTests
    {
        [Fact]
        public void InvokeMethodIsAnsweredByALocalListener()
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            string url = "http://127.0.0.1:" + port + "/QUAVORIX.JsonRpcTest/";

            using (var listener = new HttpListener())
            {
                listener.Prefixes.Add(url);
                listener.Start();
                Task<string> server = Task.Run(() =>
                {
                    HttpListenerContext context = listener.GetContext();
                    string body = new StreamReader(context.Request.InputStream, Encoding.UTF8).ReadToEnd();
                    JsonObject request = JsonParser.Parse(body);
                    JsonObject parameters = request.GetObject("params");
                    var answer = new JsonSerializer();
                    answer.WritePair("sum", parameters.GetInt("a") + parameters.GetInt("b"));
                    byte[] data = Encoding.UTF8.GetBytes(answer.Close());
                    context.Response.ContentType = "application/json";
                    context.Response.ContentLength64 = data.Length;
                    context.Response.OutputStream.Write(data, 0, data.Length);
                    context.Response.OutputStream.Close();
                    return context.Request.HttpMethod + " " + request.GetString("method");
                });

                JsonObject result = new JsonRpcClient(url, 10, null).InvokeMethod("Add", new object[] { "a", 2, "b", 40 });

                Assert.Equal(42, result.GetInt("sum"));
                Assert.Equal("PUT Add", server.Result);
            }
        }
    }
}
