using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Threading;
using System.Timers;
using System.Windows.Forms;
using DevExpress.XtraBars.Ribbon;
using DevExpress.XtraEditors;
using QUAVORIX.Admin.Components;
using QUAVORIX.Admin.Plugins;
using QUAVORIX.Core.DataClasses;
using QUAVORIX.Core.Debug;
using QUAVORIX.DbHelper;
using QUAVORIX.FrontEnd.Server;
using QUAVORIX.Messaging;
using QUAVORIX.SharedLogic;
using QUAVORIX.Translation;
using QUAVORIX.Update.Components;
using QUAVORIX.Utilities;
using QUAVORIX.Compression;
using ConnectionParameters = QUAVORIX.Utilities.ConnectionParameters;

namespace QUAVORIX.Admin
{
	public partial class Admin
	{
		/// <summary>
		/// The running Admin: plug-ins add their forms through it, the main window refreshes the cache
		/// through it.
		/// </summary>
		public static Admin CurrentApp { get; private set; }

		/// <summary>
		/// Country IDs as the country lists hold them (the numeric country codes).
		/// </summary>
		public enum CountryIDs
		{
			Hungary = DbSystemParameters.CountryCodes.HU
		}

		private bool generateReport;

		// The PEER2PEER line of the ini file, as the till reads its own.
		private IPAddress p2pAddress;
		private IPAddress p2pBroadcastAddress = IPAddress.Parse("239.255.255.255");
		private int p2pPort;
		private int p2pRegistrationInterval = 120;

		/// <summary>
		/// Starts the Admin: command line, ini file, connection, main window with its forms, plug-ins
		/// and reports, login, licence and maintenance timer, then the message loop until the main
		/// window closes. /GenerateReport and /Batch: run their job without a window instead.
		/// </summary>
		/// <param name="args">The command line</param>
		/// <param name="isZM">True for the menu-only mode</param>
		/// <param name="isStockStandAlone">True for the stock stand-alone program</param>
		public static void ApplicationStart(string[] args, bool isZM, bool isStockStandAlone)
		{
			IsStockStandAlone = isStockStandAlone;
			Application.EnableVisualStyles();
			Application.SetCompatibleTextRenderingDefault(false);
			// Mono posts every continuation (await, BackgroundWorker) through a control of the thread that
			// first makes this context: made here, that is the main window's thread, not the splash thread.
			SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
			if (Environment.OSVersion.Platform == PlatformID.Win32NT)
				DisableProcessWindowsGhosting();

			CurrentApp = new Admin(isZM);
			Application.ThreadException += CurrentApp.OnThreadException;
			Trace.ExceptionLogged += Trace_ExceptionLogged;
			try
			{
				CurrentApp.Run(args);
			}
			catch (Exception ex)
			{
				Trace.LogException(ex, "Admin stopped by an error", !Globals.BatchMode);
			}
			finally
			{
				Splasher.Close();
				Trace.Close();
			}
		}

		private void Run(string[] args)
		{
			Globals.BaseDirectory = Path.GetDirectoryName(Application.ExecutablePath);
			_iniFileName = Path.ChangeExtension(Application.ExecutablePath, ".ini");
			if (!ParseCommandLine(args))
				return;

			Globals.IniFileName = _iniFileName;
			Globals.BatchMode = batchMode || generateReport;
			Trace.Trc("QUAVORIX Admin {0} starting, ini file {1}", Globals.SoftwareVersion, _iniFileName);
			if (!File.Exists(_iniFileName))
			{
				ShowStartError(Trl.T("The ini file {0} does not exist.", _iniFileName));
				return;
			}
			ParseIni(_iniFileName);
			if (!string.IsNullOrEmpty(language))
				Trl.SetLanguage(language);

			if (_pluginsDirectories.Count == 0)
				_pluginsDirectories.Add(Path.GetDirectoryName(Application.ExecutablePath) + "/Plugins/");
			if (ReportsDirectories.Count == 0)
				ReportsDirectories.Add(Path.GetDirectoryName(Application.ExecutablePath) + "/Reports/");

			ConfigParameters.ReadAppParameters(out Rectangle mainFormRect);
			if (!Globals.BatchMode && !noSplash)
				Splasher.Show(mainFormRect);

			if (!Connect())
				return;

			if (generateReport)
			{
				SetCultureInfo();
				new ReportScheduler(args).GenerateReport(ReportsDirectories, _pluginsDirectories);
				return;
			}
			if (batchMode)
			{
				ExecuteBatchPlugins(_pluginsDirectories, args);
				return;
			}

			PresentationToServerService();
			if (!Globals.Offline)
				Globals.RefreshLanguages();
			RefreshLanguageMacro(false);
			InitializeCountriesCodes();
			InitializeAvailableCountriesCodes();
			if (!string.IsNullOrEmpty(ShopCode) && ShopCode != "0")
				SetAssociatedShop(Globals.SelectRecord("SELECT * FROM shops WHERE code = " + SafeConvert.ToInt32(ShopCode)), ConnectionParameter);
			StartShopServices();
			SetCultureInfo();

			CreateMainForm(mainFormRect);
			ConfigParameters.SetupUserParameters(mainForm.rcMain);
			splashFormToClose = true;

			if (!Login(false))
			{
				Logout();
				return;
			}
			ConfigParameters.ReadUserParameters(mainForm.rcMain);
			mainForm.ReloadUserPreference();

			// This version runs: the AppStarter's backup of the one before goes, with the stop file it
			// wrote, and the updater of the UPDATE line starts asking for the next version.
			if (appUpdater != null)
			{
				appUpdater.RemoveBackupFiles();
				appUpdater.ActivateUpdater();
			}

			// First licence and lease check once the main window is shown (the check reaches the window
			// through Invoke, which needs its handle), then every minute (the handler sets the next run).
			maintenanceTimer = new System.Threading.Timer(maintenanceTimer_Elapsed, null, Timeout.Infinite, Timeout.Infinite);
			mainForm.Shown += (sender, e) => maintenanceTimer.Change(0, Timeout.Infinite);

			// The window's place is kept in the .par file for the next start.
			mainForm.FormClosing += (sender, e) => ConfigParameters.WriteAppParameters(mainForm.DesktopBounds);
			Application.Run(mainForm);
			maintenanceTimer.Change(Timeout.Infinite, Timeout.Infinite);
			maintenanceTimer_Elapsed(false);
			maintenanceTimer.Dispose(); // the handler sets its next run again
			MS?.Stop();
			Logout();
		}

		/// <summary>
		/// Reads the command line: /ini:file, /db:connection, /lang:language, /nosplash,
		/// /starterfilename:, /starterversion:, /GenerateReport and /Batch:name. Arguments without a
		/// leading slash (name=value) belong to the report generation or the batch.
		/// </summary>
		private bool ParseCommandLine(string[] args)
		{
			foreach (string arg in args)
			{
				string switchName = arg.Trim().ToLower();
				string switchValue = "";
				int pos = arg.IndexOf(':');
				if (pos > 0)
				{
					switchName = arg.Substring(0, pos + 1).ToLower();
					switchValue = arg.Substring(pos + 1);
				}
				if (!switchName.StartsWith("/"))
					continue;

				switch (switchName)
				{
					case "/ini:":
						_iniFileName = Path.GetFullPath(switchValue);
						break;
					case "/db:":
						connectionStrings.Add(new ConnectionParameters(switchValue));
						break;
					case "/lang:":
						language = switchValue;
						break;
					case "/nosplash":
						noSplash = true;
						break;
					case "/starterfilename:":
						starterFileName = switchValue;
						break;
					case "/starterversion:":
						starterVersion = switchValue;
						break;
					case "/generatereport":
						generateReport = true;
						break;
					case "/batch:":
						batchMode = true;
						batchNameToExecute = switchValue;
						break;
					default:
						ShowStartError(Trl.T("Invalid command line parameter '{0}'.\n\nUsage: /ini:file /db:connection /lang:language /nosplash /GenerateReport /Batch:name", arg));
						return false;
				}
			}
			return true;
		}

		/// <summary>
		/// Reads the ini file. Lines the Admin does not know are kept for the plug-ins, which get them
		/// once they are loaded.
		/// </summary>
		private void ParseIni(string fileName)
		{
			IniReader iniReader = new IniReader(fileName);
			IniValue v;
			while ((v = iniReader.ReadParam()) != null)
			{
				bool valid = true;
				try
				{
					switch (v.Name)
					{
						case "SERVER":
							// Each SERVER line is one database; the first is used.
							connectionStrings.Add(new ConnectionParameters(v.Line));
							v.Clear();
							break;
						case "LANGUAGE":
							if (string.IsNullOrEmpty(language))
								language = v.Parameters[0];
							v.Clear();
							break;
						case "DICTIONARY":
							foreach (string dictionary in v.Parameters)
							{
								if (!Trl.LoadCustomDictionary(dictionary))
								{
									v.ErrorDescription = "Dictionary file '" + dictionary + "' not found!";
									valid = false;
								}
							}
							v.Clear();
							break;
						case "PLUGINS":
							_pluginsDirectories.Add(v.ValueOf("Path", Path.GetDirectoryName(Application.ExecutablePath) + "/Plugins/"));
							break;
						case "REPORTS":
							ReportsDirectories.Add(v.ValueOf("Path", Path.GetDirectoryName(Application.ExecutablePath) + "/Reports/"));
							break;
						case "UPDATE":
						case "AUTOUPDATE":
							ParseUpdateParams(v);
							v.Clear();
							break;
						case "FRANCHISEE":
							franchiseeIdentifier = v.ValueOf("Name", v.Count > 0 ? v.Parameters[0] : "");
							v.Clear();
							break;
						case "SHOP":
							ShopCode = v.Parameters[0];
							v.Clear();
							break;
						case "PEER2PEER":
							string address = v.ValueOf("Address");
							if (address != null)
								p2pAddress = IPAddress.Parse(address);
							p2pBroadcastAddress = IPAddress.Parse(v.ValueOf("BroadcastAddress", "239.255.255.255"));
							p2pPort = Convert.ToInt32(v.ValueOf("Port", "10000"));
							p2pRegistrationInterval = Convert.ToInt32(v.ValueOf("Registration", "120"));
							break;
						case "NOSPLASH":
							noSplash = true;
							break;
						case "HELP":
							Globals.ExternalHelpURL = v.ValueOf("Url");
							break;
						case "TRACE":
							switch (v.ValueOf("Level", "STANDARD").ToUpper())
							{
								case "NONE":
									Trace.Level = Trace.TraceLevel.None;
									break;
								case "STANDARD":
									Trace.Level = Trace.TraceLevel.Standard;
									break;
								case "FULL":
									Trace.Level = Trace.TraceLevel.Full;
									break;
								default:
									valid = false;
									break;
							}
							Trace.TracePath = v.ValueOf("Path", Trace.TracePath);
							break;
						default:
							unknownParameters.Add(v);
							continue;
					}
				}
				catch (Exception ex)
				{
					valid = false;
					v.ErrorDescription = ex.Message;
				}

				if (!valid)
					ShowStartError(Trl.T("Invalid command at line {0} of file {1}:\n\n{2}\n{3}", v.NumLine, fileName, v.Line, v.ErrorDescription));
				else
				{
					for (int j = 0; j < v.Parameters.Count; j++)
						ShowStartError(Trl.T("Invalid parameter '{0}'\nat line {1} of file {2}:\n\n{3}", v.Parameters[j] + (v.Values[j] != "" ? "=" + v.Values[j] : ""), v.NumLine, fileName, v.Line));
				}
			}
		}

		/// <summary>
		/// An Admin bound to a shop works beside the shop's tills. Online it takes the shop's local
		/// database from the front-end server (the Admin's snapshot of the tables its forms read
		/// locally); with a PEER2PEER port it joins the shop's message service as the back-office
		/// node, through which the drawer count, shop closing and receipt forms reach the tills.
		/// </summary>
		private void StartShopServices()
		{
			if (AdminShop == null)
				return;
			if (!Globals.Offline)
			{
				try
				{
					var request = new CustomSnapshotRequest
					{
						DbAlias = Globals.DbAlias,
						ShopCode = Convert.ToString(AdminShop["code"]),
						TillDate = DateTime.SpecifyKind(DateTime.Now, DateTimeKind.Unspecified),
						Selects = LocalTables.Select(table => "SELECT * FROM " + table).ToArray()
					};
					byte[] snapshot = FrontEndServer.CustomSnapshot(request);
					LocalDB?.Dispose();
					LocalDB = null;
					// As the till takes its snapshot: the last 512 bytes carry the database's key.
					CompressionHelper.GZipArrayToFile(snapshot, snapshot.Length - 512, localDbName, false);
					LocalDB = new LocalDatabase(localDbName);
				}
				catch (Exception ex)
				{
					Trace.LogException(ex, "The shop's local database was not downloaded", false);
				}
			}
			if (p2pPort <= 0)
				return;
			MS = new MessageService(0, "", Application.ProductName, Globals.SoftwareVersion.ToString(), AdminShop.ID, Convert.ToString(AdminShop["code"]),
				Convert.ToString(AdminShop["description"]), p2pAddress, p2pPort, p2pBroadcastAddress, p2pRegistrationInterval, MSPNodeType.BackOffice, false);
			MS.TcpSyncMessageReceived += (string message, out string answer, string ipAddress) =>
				answer = message.StartsWith("<get-registration") ? MS.XmlNodeInfo : "";
			MS.TcpMessageReceived += (message, ipAddress) =>
			{
				// The tills register with this node, and leave it, by TCP too.
				message = message.Replace("<udp-data>", "").Replace("</udp-data>", "");
				if (message.StartsWith("<unregister-node>"))
					MS.ProcessUnregistrationMessage("UnregisterNode", ipAddress, message.Replace("<unregister-node>", "").Replace("</unregister-node>", ""));
				else if (message.StartsWith("<register-node>"))
					MS.ProcessRegistrationMessage("RegisterNode", ipAddress, message.Replace("<register-node>", "").Replace("</register-node>", ""), true);
			};
			if (!MS.Start((P2PProtocolType)SafeConvert.ToInt32(AdminShop["p2p_protocol_type"]), false, false))
				MS = null;
		}

		/// <summary>
		/// The tables the Admin's forms read from its local database when bound to a shop (the drawer
		/// count's and the shop closing's). The server builds an Admin's snapshot of fewer than 15 tables.
		/// </summary>
		private static readonly string[] LocalTables = { "operators", "tills", "permission_profiles", "shops", "locations", "regions", "payments",
			"currencies", "currency_denominations", "currency_rates", "note_amounts", "cheques", "credit_cards", "vouchers" };

		/// <summary>
		/// Connects to the first database of the ini file (or of /db:). When the central database
		/// cannot be reached and the local copy of an earlier session is there, the Admin works
		/// offline on it.
		/// </summary>
		private bool Connect()
		{
			if (connectionStrings.Count == 0)
			{
				ShowStartError(Trl.T("No SERVER line in the ini file {0}.", _iniFileName));
				return false;
			}
			ConnectionParameter = connectionStrings[0];
			try
			{
				Globals.ConnectionParameter = ConnectionParameter;
				if (!Globals.Server.Ping(Globals.DbAlias).Item1)
					throw new InvalidOperationException(Trl.T("The database {0} does not answer.", Globals.DbAlias));
				if (ConnectionHelper.CreateFrontEndServerObject(ConnectionParameter.ConnectionString, out IFrontEndDbAccess feServer, out _))
					FrontEndServer = feServer;
				Trace.Trc("Connected to {0}", ConnectionParameter.Description);
				return true;
			}
			catch (Exception ex)
			{
				Trace.LogException(ex, "Connection to " + ConnectionParameter.Description + " failed");
				if (!Globals.BatchMode && File.Exists(localDbName))
				{
					Globals.Offline = true;
					LocalDB = new LocalDatabase(localDbName);
					Trace.Trc("Working offline on {0}", localDbName);
					return true;
				}
				ShowStartError(Trl.T("Cannot connect to the database {0}:\n{1}", ConnectionParameter.Description, ex.Message));
				return false;
			}
		}

		/// <summary>
		/// A start error goes to the trace in batch mode and to a message box otherwise.
		/// </summary>
		private void ShowStartError(string message)
		{
			Trace.Trc(message);
			if (!batchMode && !generateReport)
				QUAVORIXMessageBox.Show(message, Trl.T("QUAVORIX Admin"), MessageBoxButtons.OK, MessageBoxIcon.Error);
		}

		/// <summary>
		/// Puts the form into the ribbon (its page and group from the form's own data) and adds its
		/// permission. False when the form gives no menu entry (no menu text, or not offered in the
		/// current online/offline mode).
		/// </summary>
		/// <param name="formType">The form's type (IAdminForm)</param>
		/// <param name="isMDIChild">True: a FormBase opens inside the main window; false: in its own window</param>
		public bool AddForm(Type formType, bool isMDIChild)
		{
			IAdminForm adminForm;
			try
			{
				adminForm = mainForm.CreateRibbonButton(formType, isMDIChild ? null : false);
			}
			catch (TypeLoadException ex)
			{
				// A form built on WPF cannot load where there is none (Mono): it gets no menu entry.
				Trace.LogException(ex, formType.Name + " not available", false);
				return false;
			}
			if (adminForm == null)
				return false;

			// Data forms have access levels (none, read-only, full); reports and tools are on/off.
			AddAdminPermission(adminForm.Name, adminForm.MenuText, !typeof(FormBase).IsAssignableFrom(formType));
			return true;
		}

		/// <summary>
		/// Makes sure the ribbon page and its group exist, so that the entries added later (reports)
		/// keep the group order given here.
		/// </summary>
		public void AddRibbonPageGroup(string pageName, string groupName)
		{
			RibbonPage ribbonPage = null;
			foreach (RibbonPage page in mainForm.rcMain.Pages)
			{
				if (page.Name == pageName)
					ribbonPage = page;
			}
			if (ribbonPage == null)
			{
				ribbonPage = new RibbonPage { Name = pageName, Text = Trl.T(pageName) };
				mainForm.rcMain.Pages.Add(ribbonPage);
			}
			foreach (RibbonPageGroup group in ribbonPage.Groups)
			{
				if (group.Name == groupName)
					return;
			}
			ribbonPage.Groups.Add(new RibbonPageGroup { ShowCaptionButton = false, Name = groupName, Text = Trl.T(groupName) });
		}

		/// <summary>
		/// Applies the date and time formats of the system parameters to the program's culture.
		/// </summary>
		public static void SetCultureInfo()
		{
			if (SystemParameters == null)
				return;
			CultureInfo culture = (CultureInfo)CultureInfo.CurrentCulture.Clone();
			switch (SystemParameters.DateFormat)
			{
				case DbSystemParameters.DateFormats.ddMMyyyy:
					culture.DateTimeFormat.ShortDatePattern = "dd/MM/yyyy";
					break;
				case DbSystemParameters.DateFormats.MMddyyyy:
					culture.DateTimeFormat.ShortDatePattern = "MM/dd/yyyy";
					break;
				case DbSystemParameters.DateFormats.yyyyMMdd:
					culture.DateTimeFormat.ShortDatePattern = "yyyy/MM/dd";
					break;
			}
			switch (SystemParameters.TimeFormat)
			{
				case DbSystemParameters.TimeFormats._24Hours:
					culture.DateTimeFormat.ShortTimePattern = "HH:mm";
					culture.DateTimeFormat.LongTimePattern = "HH:mm:ss";
					break;
				case DbSystemParameters.TimeFormats._AMPM:
					culture.DateTimeFormat.ShortTimePattern = "hh:mm tt";
					culture.DateTimeFormat.LongTimePattern = "hh:mm:ss tt";
					break;
			}
			Thread.CurrentThread.CurrentCulture = culture;
			CultureInfo.DefaultThreadCurrentCulture = culture;
		}

		/// <summary>
		/// Tells the programs started from the Admin (the spreadsheets of the Reports folder) the
		/// database, the operator and the language.
		/// </summary>
		private void SetEnvironmentVariables()
		{
			var variables = new Dictionary<string, string>
			{
				{ "QUAVORIX_SERVER", ConnectionParameter?.ConnectionString },
				{ "QUAVORIX_DBALIAS", Globals.DbAlias },
				{ "QUAVORIX_OPERATOR", Globals.Operator != null ? Convert.ToString(Globals.Operator["code"]) : null },
				{ "QUAVORIX_LANGUAGE", Trl.GetOperatorLanguage() }
			};
			foreach (var variable in variables)
			{
				if (Environment.OSVersion.Platform == PlatformID.Win32NT)
					SetEnvironmentVariable(variable.Key, variable.Value);
				else
					Environment.SetEnvironmentVariable(variable.Key, variable.Value);
			}
		}

		/// <summary>
		/// Hands the name=value arguments of the command line to the batch plug-in. False when the
		/// plug-in refuses one.
		/// </summary>
		private bool ParseBatchCommandLine(string[] commandLineArgs, IAdminBatch plugin)
		{
			foreach (string arg in commandLineArgs)
			{
				if (arg.StartsWith("/"))
					continue;
				int pos = arg.IndexOf('=');
				string name = pos < 0 ? arg : arg.Substring(0, pos);
				string value = pos < 0 ? "" : arg.Substring(pos + 1);
				if (!plugin.ProcessParameters(name, value))
				{
					Trace.Trc("Batch {0}: parameter {1} refused", plugin.BatchName, arg);
					return false;
				}
			}
			return true;
		}

		/// <summary>
		/// After login: when the current end-user licence agreement has not been approved yet, it is
		/// shown for approval; the approval is stored with the operator.
		/// </summary>
		private void ManageEulaWindow()
		{
			if (Globals.Offline || EulaData.IsCurrentEulaAlreadyApproved())
				return;

			using (var form = new XtraForm { Text = Trl.T("End user licence agreement"), StartPosition = FormStartPosition.CenterParent, Size = new Size(820, 700), MinimizeBox = false, MaximizeBox = false })
			{
				var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, Height = 40 };
				var btnDecline = new SimpleButton { Text = Trl.T("Decline"), DialogResult = DialogResult.Cancel };
				var btnAccept = new SimpleButton { Text = Trl.T("Accept"), DialogResult = DialogResult.OK };
				buttons.Controls.Add(btnDecline);
				buttons.Controls.Add(btnAccept);
				form.Controls.Add(new EulaBox { Dock = DockStyle.Fill });
				form.Controls.Add(buttons);
				form.AcceptButton = btnAccept;
				form.CancelButton = btnDecline;

				if (form.ShowDialog(mainForm) != DialogResult.OK)
				{
					QUAVORIXMessageBox.Show(EulaData.EulaApprovalWarningMessage, Trl.T("Warning"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
					return;
				}
			}

			try
			{
				Globals.Server.ExecuteSql(Globals.DbAlias, string.Format("INSERT INTO eula_data (id, approval_date, approval_operator_id, managed_server_service, version) VALUES ({0}, {1}, {2}, 0, {3})",
					Globals.Server.SelectNextval(Globals.DbAlias, "eula_data"), SqlHelper.TO_DATE(DateTime.Now, false), Globals.Operator.ID, SqlHelper.Quote(EulaData.EulaVersion)));
			}
			catch (Exception ex)
			{
				Trace.LogException(ex, "EULA approval not stored");
			}
		}

		private static string GetUpdateResultMessage(UpdateResult returnCode)
		{
			switch (returnCode)
			{
				case UpdateResult.RestartRequired:
					return Trl.T("A new version has been downloaded and the program must be restarted to use it.\nRestart now?");
				case UpdateResult.RebootRequired:
					return Trl.T("A new version has been downloaded and Windows must be restarted to use it.\nClose the program now?");
				default:
					return Trl.T("The update ended with result {0}.\nClose the program now?", returnCode);
			}
		}

		/// <summary>
		/// The main window's timer closes the splash window as soon as the start has got that far.
		/// </summary>
		private void tmrCloseSplash_Elapsed(object sender, ElapsedEventArgs e)
		{
			if (!splashFormToClose)
				return;
			mainForm.tmrCloseSplash.Stop();
			splashFormToClose = false;
			Splasher.Close();
		}
	}
}
