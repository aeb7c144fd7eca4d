using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using QUAVORIX.FrontEnd.BusinessLogic;
using QUAVORIX.FrontEnd.LocalDatabase;
using QUAVORIX.Utilities;

namespace QUAVORIX.Tests.Till
{
	/// <summary>
	/// A till as the program starts it (045's Coordinator.InitializeApplication without its forms):
	/// BLogic made, the ini read, the front-end server 130 reached, the local SQLite database
	/// filled from its snapshot of the central seed; no operator logged in. The till reaches the
	/// server through a loopback relay that ServerReachable can cut, as a network or server loss.
	/// </summary>
	public sealed class TillFixture : IDisposable
	{
		public readonly FrontEndServerFixture Server = new FrontEndServerFixture();
		public readonly TestTillUserInterface UI = new TestTillUserInterface();
		public readonly BLogic BL = new BLogic();
		public readonly string Folder = Path.Combine(Path.GetTempPath(), "quavorix-till-" + Guid.NewGuid().ToString("N")) + Path.DirectorySeparatorChar;

		private readonly List<TcpClient> _links = new List<TcpClient>();
		private TcpListener _relay;
		/// <summary>
		/// One port for every till of the process: the till keeps the first SERVER it was given (a static of DatabaseManager).
		/// </summary>
		private static int _relayPort;
		private bool _reachable;

		public TillFixture()
		{
			Directory.CreateDirectory(Folder);
			ServerReachable = true;
			string ini = Folder + "QUAVORIX.FrontEnd.ini";
			File.WriteAllText(ini, "SHOP 1\r\nTILL 1\r\nSERVER " + FrontEndServerFixture.Alias + "@tcp://127.0.0.1:" + _relayPort + "\r\n");
			UI.Attach(BL);
			BL.FilesPath = Folder;
			BL.DBM.ShopCode = int.Parse(IniValue.GetParameter(ini, "SHOP").Parameters[0]).ToString();
			BL.DBM.TillCode = int.Parse(IniValue.GetParameter(ini, "TILL").Parameters[0]).ToString();
			string server = IniValue.GetParameter(ini, "SERVER").Parameters[0];
			BL.DBM.ConnectionParameter = new ConnectionParameters(server, server, false, false, null);
			BL.DB.Counters = new LocalCounters(BL.DB.LocalDbDirectory + "Counters.xml", BL.DBM.ShopCode, BL.DB.TillCode, BL);
			if (!BL.DB.CheckServerConnection(true, true))
				throw new InvalidOperationException("The till did not reach the front-end server:\n" + string.Join("\n", UI.Messages) + "\n" + Server.Output);
			if (!BL.DSM.IsDigitalSignatureInitialized())
			{
				BL.DSM.Init();
				BL.AuditLogManager.Init(BL.DSM);
			}
			if (!BL.DB.ActivateLocalDB())
				throw new InvalidOperationException("The local database was not activated:\n" + string.Join("\n", UI.Messages));
			BL.DB.Counters.CheckSignatureCountersFile(BL.CurrentTransaction);
			BL.DB.LogoutOperator();
		}

		public bool ServerReachable
		{
			set
			{
				lock (_links)
				{
					_reachable = value;
					if (!value)
					{
						_relay.Stop();
						_links.ForEach(link => link.Close());
						_links.Clear();
						return;
					}
					_relay = new TcpListener(IPAddress.Loopback, _relayPort);
					_relay.Server.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReuseAddress, true);
					_relay.Start();
					_relayPort = ((IPEndPoint)_relay.LocalEndpoint).Port;
					_relay.BeginAcceptTcpClient(Accept, _relay);
				}
			}
		}

		private void Accept(IAsyncResult connection)
		{
			var relay = (TcpListener)connection.AsyncState;
			TcpClient till, server = null;
			try
			{
				till = relay.EndAcceptTcpClient(connection);
				relay.BeginAcceptTcpClient(Accept, relay);
			}
			catch (Exception) { return; }
			lock (_links)
			{
				try { if (_reachable) server = new TcpClient("127.0.0.1", Server.RemotingPort); } catch (SocketException) { }
				if (server == null)
				{
					till.Close();
					return;
				}
				_links.AddRange(new[] { till, server });
			}
			foreach (var (from, to) in new[] { (till, server), (server, till) })
				from.GetStream().CopyToAsync(to.GetStream()).ContinueWith(t => { from.Close(); to.Close(); });
		}

		public void Dispose()
		{
			BL.Dispose();
			ServerReachable = false;
			Server.Dispose();
			try { Directory.Delete(Folder, true); } catch (IOException) { }
		}
	}
}
