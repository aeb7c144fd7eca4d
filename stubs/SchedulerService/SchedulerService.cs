// Stand-in for the scheduler service that the Admin's Scheduler > Monitor (SchedulerJobMonitor) asks
// at a scheduler's ip and port: GET state/<alias> (1 up, 2 suspended, 3 down), POST
// changeState/<alias>/<n>, POST startJob/<alias>/<job id> and GET reload/<alias> (-1 failed,
// anything else done). It keeps each alias's state (1 up at start), answers state and reload with a
// one-element XML reply (changeState and startJob with no content) and prints each request, over HTTP on this machine.
using System;
using System.Collections.Generic;
using System.Net;
using System.Text;
using System.Threading;

namespace QUAVORIX.Stubs.SchedulerService
{
    public class SchedulerService : IDisposable
    {
        private readonly HttpListener listener = new HttpListener();
        private readonly Dictionary<string, int> states = new Dictionary<string, int>(StringComparer.OrdinalIgnoreCase);

        public SchedulerService(int port)
        {
            listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
        }

        /// <summary>Each request received, as "METHOD path", in order.</summary>
        public List<string> Requests { get; } = new List<string>();

        public void Start()
        {
            listener.Start();
            new Thread(Serve) { IsBackground = true }.Start();
        }

        public void Dispose()
        {
            listener.Close();
        }

        private void Serve()
        {
            while (listener.IsListening)
            {
                HttpListenerContext context;
                try
                {
                    context = listener.GetContext();
                }
                catch (Exception)
                {
                    return;
                }
                try
                {
                    context.Response.KeepAlive = false; // each request on a connection of its own
                    Answer(context);
                }
                catch (Exception ex)
                {
                    Console.WriteLine("{0}: {1}", context.Request.RawUrl, ex.Message);
                    context.Response.StatusCode = 500;
                }
                context.Response.Close();
            }
        }

        private void Answer(HttpListenerContext context)
        {
            string path = Uri.UnescapeDataString(context.Request.Url.AbsolutePath).Trim('/');
            string request = context.Request.HttpMethod + " " + path;
            Console.WriteLine(request);
            lock (Requests)
            {
                Requests.Add(request);
            }
            string[] parts = path.Split('/');
            string alias = parts.Length > 1 ? parts[1] : "";
            int state;
            lock (states)
            {
                if (!states.TryGetValue(alias, out state))
                {
                    state = 1;
                }
                switch (parts[0])
                {
                    case "state":
                        WriteXml(context, "state", state);
                        break;
                    case "changeState":
                        if (parts.Length < 3 || !int.TryParse(parts[2], out state))
                        {
                            context.Response.StatusCode = 400;
                            return;
                        }
                        states[alias] = state;
                        context.Response.StatusCode = 204; // no content: the form reads none and keeps the response open, which holds Mono's connection unless it has no body
                        break;
                    case "startJob":
                        context.Response.StatusCode = 204;
                        break;
                    case "reload":
                        WriteXml(context, "reload", 0);
                        break;
                    default:
                        context.Response.StatusCode = 404;
                        break;
                }
            }
        }

        private static void WriteXml(HttpListenerContext context, string name, object value)
        {
            byte[] content = Encoding.UTF8.GetBytes("<" + name + ">" + value + "</" + name + ">");
            context.Response.ContentType = "application/xml; charset=utf-8"; // chunked: Mono frees the connection of a response read to its end (reload's stays open) only then
            context.Response.OutputStream.Write(content, 0, content.Length);
        }

        /// <summary>
        /// SchedulerService.exe [PORT]: answers on http://127.0.0.1:PORT/ (default 8733) until the process is stopped.
        /// </summary>
        public static int Main(string[] args)
        {
            int port = args.Length > 0 ? int.Parse(args[0]) : 8733;
            var service = new SchedulerService(port);
            service.Start();
            Console.WriteLine("Scheduler service stand-in on http://127.0.0.1:{0}/", port);
            Thread.Sleep(Timeout.Infinite);
            return 0;
        }
    }
}
