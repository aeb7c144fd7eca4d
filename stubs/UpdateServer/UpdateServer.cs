// Stand-in for the update server that QUAVORIX.Update.Components' WebCommunicator asks
// (GET_VERSION, GET_FILELIST, GET_UPDATE_CONFIG, GET_FILE). It serves one distribution folder
// from disk, laid out like an AppStarter folder (versioninfo.config, Executables\<version>\...),
// over HTTP on this machine (default http://127.0.0.1:8765/).
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using System.Web;
using System.Xml;
using System.Xml.Linq;
using QUAVORIX.Update.Components;

namespace QUAVORIX.Stubs.UpdateServer
{
    public class UpdateServer : IDisposable
    {
        public const string DefaultPrefix = "http://127.0.0.1:8765/";

        private readonly string folder;
        private readonly HttpListener listener = new HttpListener();

        public UpdateServer(string folder, string prefix = DefaultPrefix)
        {
            this.folder = Path.GetFullPath(folder).TrimEnd(Path.DirectorySeparatorChar);
            listener.Prefixes.Add(prefix);
        }

        /// <summary>
        /// The version the folder holds: versioninfo.config's version, with "-RC<n>" when it has an rc.
        /// </summary>
        public string Version
        {
            get
            {
                var config = new XmlDocument();
                config.Load(Path.Combine(folder, "versioninfo.config"));
                string version = config.SelectSingleNode("config/version").InnerText;
                int rc;
                XmlNode rcNode = config.SelectSingleNode("config/rc");
                return rcNode != null && int.TryParse(rcNode.InnerText, out rc) && rc > 0 ? version + "-RC" + rc : version;
            }
        }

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
            string rawUrl = context.Request.RawUrl;
            int q = rawUrl.IndexOf('?');
            var query = HttpUtility.ParseQueryString(q < 0 ? "" : rawUrl.Substring(q));
            string request = query["request"] ?? "";
            Console.WriteLine("{0} {1} from {2} {3}", request, query["program_id"], query["client_id"], query["version"]);
            switch (request)
            {
                case "GET_VERSION":
                    // Empty when the client already runs the served version.
                    string version = Version;
                    string clientVersion = query["version"] ?? "";
                    WriteText(context, clientVersion.Equals(version, StringComparison.OrdinalIgnoreCase) ? "" : version);
                    break;
                case "GET_FILELIST":
                    var list = new XElement("directory", new XElement("path", Version), new XElement("items", Items(folder)));
                    WriteText(context, list.ToString());
                    break;
                case "GET_UPDATE_CONFIG":
                    WriteText(context, new XElement("distributionSetConfiguration", new XAttribute("Name", Version)).ToString());
                    break;
                case "GET_FILE":
                    // The path is the file list's path element followed by the file's relative path.
                    string path = Uri.UnescapeDataString((q < 0 ? rawUrl : rawUrl.Substring(0, q)).Trim('/')).Replace('\\', '/');
                    string relative = path.Substring(path.IndexOf('/') + 1);
                    string file = Path.GetFullPath(Path.Combine(folder, relative));
                    if (!file.StartsWith(folder + Path.DirectorySeparatorChar) || !File.Exists(file))
                    {
                        context.Response.StatusCode = 404;
                        return;
                    }
                    context.Response.ContentType = "application/octet-stream";
                    byte[] content = File.ReadAllBytes(file);
                    context.Response.ContentLength64 = content.Length;
                    context.Response.OutputStream.Write(content, 0, content.Length);
                    break;
                default:
                    context.Response.StatusCode = 400;
                    break;
            }
        }

        private static object[] Items(string directory)
        {
            return Directory.GetFiles(directory).OrderBy(f => f).Select(f => (object)new XElement("file",
                        new XAttribute("CRC", UpdaterUtilities.FileCRC(new FileInfo(f))),
                        new XAttribute("FileTimeStamp", UpdaterUtilities.DateToString(File.GetLastWriteTime(f))),
                        Path.GetFileName(f)))
                .Concat(Directory.GetDirectories(directory).OrderBy(d => d).Select(d => (object)new XElement("subdir",
                        new XAttribute("name", Path.GetFileName(d)), Items(d))))
                .ToArray();
        }

        private static void WriteText(HttpListenerContext context, string text)
        {
            byte[] content = Encoding.UTF8.GetBytes(text);
            context.Response.ContentType = "text/plain; charset=utf-8";
            context.Response.ContentLength64 = content.Length;
            context.Response.OutputStream.Write(content, 0, content.Length);
        }

        /// <summary>
        /// UpdateServer.exe FOLDER [PREFIX]: serves FOLDER until the process is stopped.
        /// </summary>
        public static int Main(string[] args)
        {
            if (args.Length < 1 || !File.Exists(Path.Combine(args[0], "versioninfo.config")))
            {
                Console.WriteLine("usage: UpdateServer.exe FOLDER [PREFIX]   (FOLDER holds versioninfo.config and Executables/<version>)");
                return 1;
            }
            var server = new UpdateServer(args[0], args.Length > 1 ? args[1] : DefaultPrefix);
            server.Start();
            Console.WriteLine("Serving version {0} of {1} on {2}", server.Version, args[0], args.Length > 1 ? args[1] : DefaultPrefix);
            Thread.Sleep(Timeout.Infinite);
            return 0;
        }
    }
}
