// Compiled when the test project references 130, 006 and the host (see the README): FRONTEND_SERVER_TESTS.
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Xml;

namespace QUAVORIX.Tests
{
	/// <summary>
	/// Runs the built front-end server program (QUAVORIX.FrontEnd.Server/host) from a folder of its
	/// own, on free loopback ports, against the central PostgreSQL of the QUAVORIX_DB_* variables,
	/// as "QUAVORIX.ServerService.exe /console"; closing its standard input stops it.
	/// </summary>
	public sealed class FrontEndServerFixture : IDisposable
	{
		public const string Alias = "QUAVORIX";
		public readonly int JsonPort;
		public readonly int RemotingPort;
		public readonly string Folder;
		private readonly Process _server;
		private readonly StringWriter _output = new StringWriter();

		public string JsonConnection => Alias + "@jhttp://127.0.0.1:" + JsonPort;
		public string RemotingConnection => Alias + "@tcp://127.0.0.1:" + RemotingPort;

		public FrontEndServerFixture() : this(new string[0])
		{
		}

		/// <summary>
		/// The server with settings of its config file changed: key, value, key, value...
		/// </summary>
		internal FrontEndServerFixture(params string[] settings)
		{
			string built = FindHostFolder();
			Folder = Path.Combine(Path.GetTempPath(), "quavorix-server-" + Guid.NewGuid().ToString("N"));
			CopyFolder(built, Folder);
			JsonPort = FreePort();
			RemotingPort = FreePort();

			string configFile = Path.Combine(Folder, "QUAVORIX.ServerService.exe.config");
			var config = new XmlDocument();
			config.Load(configFile);
			SetSetting(config, "jsonrpc-port", JsonPort.ToString());
			SetSetting(config, "remoting-port", RemotingPort.ToString());
			SetSetting(config, "services-dbalias", Alias);
			for (int i = 0; i + 1 < settings.Length; i += 2)
				SetSetting(config, settings[i], settings[i + 1]);
			config.Save(configFile);
			File.WriteAllText(Path.Combine(Folder, "dbaliases.config"),
				Alias + " = Provider=Postgres;" + TestDatabases.PostgresConnectionString + Environment.NewLine);

			string exe = Path.Combine(Folder, "QUAVORIX.ServerService.exe");
			bool mono = Type.GetType("Mono.Runtime") != null;
			var info = new ProcessStartInfo(mono ? "mono" : exe, (mono ? "\"" + exe + "\" " : "") + "/console")
			{
				WorkingDirectory = Folder,
				UseShellExecute = false,
				RedirectStandardInput = true,
				RedirectStandardOutput = true,
				RedirectStandardError = true
			};
			info.EnvironmentVariables["MONO_IOMAP"] = "all";
			_server = Process.Start(info);
			var ready = new ManualResetEvent(false);
			_server.OutputDataReceived += (s, e) =>
			{
				lock (_output) _output.WriteLine(e.Data);
				if (e.Data != null && (e.Data.StartsWith("Database ") || e.Data.StartsWith("QUAVORIX service:")))
					ready.Set();
			};
			_server.ErrorDataReceived += (s, e) => { lock (_output) _output.WriteLine(e.Data); };
			_server.BeginOutputReadLine();
			_server.BeginErrorReadLine();
			if (!ready.WaitOne(TimeSpan.FromSeconds(90)) || _server.HasExited)
				throw new InvalidOperationException("The front-end server did not start:\n" + Output);
		}

		public string Output
		{
			get { lock (_output) return _output.ToString(); }
		}

		private static string FindHostFolder()
		{
			for (var dir = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory); dir != null; dir = dir.Parent)
			{
				string candidate = Path.Combine(dir.FullName, "QUAVORIX.FrontEnd.Server", "host", "bin", "Debug");
				if (File.Exists(Path.Combine(candidate, "QUAVORIX.ServerService.exe")))
					return candidate;
			}
			throw new FileNotFoundException("QUAVORIX.ServerService.exe is not built");
		}

		private static void CopyFolder(string source, string target)
		{
			Directory.CreateDirectory(target);
			foreach (string file in Directory.GetFiles(source))
				File.Copy(file, Path.Combine(target, Path.GetFileName(file)));
			foreach (string dir in Directory.GetDirectories(source))
			{
				string name = Path.GetFileName(dir);
				if (name != "Traces" && name != "Temp")
					CopyFolder(dir, Path.Combine(target, name));
			}
		}

		internal static int FreePort()
		{
			var listener = new TcpListener(IPAddress.Loopback, 0);
			listener.Start();
			int port = ((IPEndPoint)listener.LocalEndpoint).Port;
			listener.Stop();
			return port;
		}

		private static void SetSetting(XmlDocument config, string key, string value)
		{
			var node = (XmlElement)config.SelectSingleNode("/configuration/appSettings/add[@key='" + key + "']");
			node.SetAttribute("value", value);
		}

		public void Dispose()
		{
			try
			{
				_server.StandardInput.WriteLine();
				_server.StandardInput.Close();
				if (!_server.WaitForExit(30000))
					_server.Kill();
			}
			finally
			{
				_server.Dispose();
				try { Directory.Delete(Folder, true); } catch (IOException) { }
			}
		}
	}
}
