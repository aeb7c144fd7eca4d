using System;
using System.IO;
using QUAVORIX.FrontEnd.BusinessLogic;
using QUAVORIX.FrontEnd.LocalDatabase;
using QUAVORIX.Utilities;

namespace QUAVORIX.Tests.Till
{
	/// <summary>
	/// A till as the program starts it (045's Coordinator.InitializeApplication without its forms):
	/// BLogic made, the ini read, the front-end server 130 reached, the local SQLite database
	/// filled from its snapshot of the central seed; no operator logged in.
	/// </summary>
	public sealed class TillFixture : IDisposable
	{
		public readonly FrontEndServerFixture Server = new FrontEndServerFixture();
		public readonly TestTillUserInterface UI = new TestTillUserInterface();
		public readonly BLogic BL = new BLogic();
		public readonly string Folder = Path.Combine(Path.GetTempPath(), "quavorix-till-" + Guid.NewGuid().ToString("N")) + Path.DirectorySeparatorChar;

		public TillFixture()
		{
			Directory.CreateDirectory(Folder);
			string ini = Folder + "QUAVORIX.FrontEnd.ini";
			File.WriteAllText(ini, "SHOP 1\r\nTILL 1\r\nSERVER " + Server.RemotingConnection + "\r\n");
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

		public void Dispose()
		{
			BL.Dispose();
			Server.Dispose();
			try { Directory.Delete(Folder, true); } catch (IOException) { }
		}
	}
}
