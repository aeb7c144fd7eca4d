using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing.Printing;
using System.IO;
using System.Windows.Forms;
using System.Threading;
using System.Windows.Interop;
using QUAVORIX.Debug;
using QUAVORIX.FrontEnd.BusinessLogic;
using QUAVORIX.Core.DataClasses;
using QUAVORIX.FrontEnd.Devices;
using QUAVORIX.FrontEnd.DeviceManager;
using QUAVORIX.FrontEnd.LocalDatabase;
using QUAVORIX.FrontEnd.Server;
using QUAVORIX.FrontEnd.Terminal;
using QUAVORIX.FrontEnd.UserInterface;
using QUAVORIX.FrontEnd.UserInterface.Interfaces;
using QUAVORIX.Update.Components;
using QUAVORIX.Utilities;
using System.Management;
using System.Linq;
using System.Security.AccessControl;
using System.Security.Principal;
using QUAVORIX.Compression;
using QUAVORIX.FrontEnd.TerminalServer;
using QUAVORIX.GraphicsHelper;
using QUAVORIX.SharedLogic;
using System.Windows.Forms.Integration;

using QUAVORIX.DbHelper;
using QUAVORIX.Translation;

using IWin32Window = System.Windows.Interop.IWin32Window;
using Trace = QUAVORIX.Debug.Trace;
using Timer = System.Threading.Timer;

namespace QUAVORIX.FrontEnd
{
	public partial class Coordinator : IMessageFilter
	{
		#region Initialization

		internal bool InitializeApplication(string[] args)
		{
			// Thread main name assignment
			if (Thread.CurrentThread.Name == null)
				Thread.CurrentThread.Name = "MainThread";

			try
			{
				// Used later to avoid any event until application has been initialized.
				BL.InitializeApplicationInProgress = true;
#if !DEBUG
				// Handler for unhandled exception
				Application.ThreadException += new ThreadExceptionEventHandler(OnThreadException);
				AppDomain.CurrentDomain.UnhandledException += new UnhandledExceptionEventHandler(OnUnhandledException);
#endif
				AppDomain.CurrentDomain.AssemblyResolve += new ResolveEventHandler(CurrentDomain_AssemblyResolve);
				iniFileName = ApplicationEx.ExecutablePath;
				iniFileName = Path.GetFileNameWithoutExtension(iniFileName);
				iniFileName = this.DataRoot + iniFileName + ".ini";

				configurationLogger = new XmlConfigurationLog();

				Win32Api.Win32.Initialize();

				BL.FilesPath = this.DataRoot;

				BL.JM.JournalTime(BL, "*****************************");
				BL.JM.JournalTime(BL);
				BL.JM.JournalTime(BL, Trl.TS("Program started"));
				BL.JM.JournalTime(BL, Trl.TS("Program version {0}", BL.GetVersion(4)));
				BL.JM.JournalTime(BL);
				BL.JM.JournalTime(BL, "*****************************");
				BL.JM.JournalTime(BL);

				// Traces settings
				Trace.TraceDays = 9999;
				Trace.TracePath = this.DataRoot + "Traces" + Path.DirectorySeparatorChar;

				string traceFilePrefix = "FrontEnd.";
				IniValue iniVal = IniValue.GetParameter(iniFileName, "SHOP");
				if (iniVal != null)
					traceFilePrefix += iniVal.Parameters[0];
				iniVal = IniValue.GetParameter(iniFileName, "TILL");
				if (iniVal != null)
					traceFilePrefix += "-" + iniVal.Parameters[0];
				Trace.TraceFilePrefix = traceFilePrefix;

				if (!ParseCommandLine(args))
					return false;

				Trace.ShowException += new ShowException(Trace_ShowException);

				Trace.Log("Application started, Version " + Utilities.Util.GetAssemblyCompleteVersion(System.Reflection.Assembly.GetCallingAssembly(), 4));

				TraceDependantAssemblies();

				InitializePlugins();

				CheckTerminalMode();

				// The application must be full screen
				if (!terminalMode)
				{
#if !DEBUG
					SetScreenSize();
#endif
				}
				try
				{
					Trl.LoadDictionary(Path.GetDirectoryName(ApplicationEx.ExecutablePath) + "/QUAVORIX.FrontEnd.dic");
					Trl.SetLanguage(GetLanguage());
				}
				catch (Exception ex)
				{
					Trace.LogException(ex, true);
				}

				CreateForms();
				ResetInactivity();

				ApplicationEx.AddMessageFilter(this);

				checkTimer = new System.Timers.Timer();
				checkTimer.Elapsed += new System.Timers.ElapsedEventHandler(CheckProcedure);
				if (_logoForm != null)
					checkTimer.SynchronizingObject = _logoForm.OwnerForm;
				checkTimer.Interval = 1000;
				checkTimer.Enabled = false;

				if (File.Exists(iniFileName))
				{
					ParseIniFile();

					// Connects to the system
					BL.DB.Counters = new LocalCounters(BL.DB.LocalDbDirectory + "Counters.xml", BL.DBM.ShopCode, BL.DB.TillCode, BL);
					if (terminalMode)
						TerminalManager.SetShopTill(BL.DBM.DbAlias, int.Parse(BL.DBM.ShopCode), int.Parse(BL.DB.TillCode));
					logoForm.ShowShopTill(BL.DBM.ShopCode, BL.DB.TillCode);

					if (Process.GetProcessesByName("QUAVORIX.ServerService").Length > 0)
						Thread.Sleep(2000);

					// Check if the server is available and check the local database version
					BL.DB.CheckServerConnection(true, true);

					bool currentIPsSet = false;
					if (BL.DBM.Online)
						currentIPsSet = ParseIniStringOnLine();

					if (!BL.DSM.IsDigitalSignatureInitialized())
					{
						BL.DSM.Init();
						BL.AuditLogManager.Init(BL.DSM);
					}
					// Was the local database updated?
					if (BL.DBM.StopApplication)
						return false;

					// Activates the indicator in the lower right corner of the front end
					if (BL.DBM.Online)
					{
						logoForm.DownloadBarVisible = true;
						BL.PM.DownloadBarVisibleChange(true);
					}
					if (!BL.DB.ActivateLocalDB())
					{
						BL.PM.DownloadBarVisibleChange(false);
						logoForm.DownloadBarVisible = false;
						return false;
					}
					BL.DB.Counters.CheckSignatureCountersFile(BL.CurrentTransaction);

					DbActivityLog audit = new DbActivityLog(BL.DB.Till.ID);
					audit.SetDataFrontEndStartup();
					BL.DB.InsertActivityLog(null, audit);

					if (BL.DB.Till != null)
					{
						BL.AuditLogManager.Log(null, null, null, LogActivityType.FrontEnd, LogActivity.TerminalInit, string.Empty, BL.CurrentOperator?.ID, BL.GetProductVersion());

						if (!BL.DBM.Online)
							BL.AuditLogManager.Log(null, null, null, LogActivityType.FrontEnd, LogActivity.Offline, "Started Offline", BL.CurrentOperator?.ID, BL.GetProductVersion());
					}

					if (BL.StartupCheckFileExists())
					{
						audit = new DbActivityLog(BL.DB.Till.ID);
						audit.SetDataFrontEndInvalidShutdown();
						BL.DB.InsertActivityLog(null, audit);
					}
					else
						BL.CreateStartupCheckFile();

					BLogicEvent(BLogic.BLogicEvents.ProgramLoaded, null, null);

					bool scaleInitilized = (DM.Scale != null);

					if (!currentIPsSet)
						ParseIniString(BL.DB.Till.TextParameters);

					// Comunicates to the BLogicEvent method that Business Logic has been correctly loaded and
					// we can properly manage any DLL error.
					loadFromIniCompleted = true;

					if (!CanKeepApplicationRunnig())
						BL.TerminateProgram(BLogic.BLogicEvents.NotRuntimeUpdateDone);

					if (!scaleInitilized && DM.Scale != null)
						if (!CheckScaleDll(false))
							if (BL.DB.SystemParameters.Country == DbSystemParameters.CountryCodes.DE || BL.DB.SystemParameters.Country == DbSystemParameters.CountryCodes.CH)
								BL.TerminateProgram(BLogic.BLogicEvents.NotRuntimeUpdateDone);

					// set the ClientIdentification in case it was not set from the ini file
					if (appUpdater != null && string.IsNullOrEmpty(appUpdater.ClientIdentification))
					{
						appUpdater.ClientIdentification = string.Format("{0}-{1}", BL.DBM.ShopCode, BL.DB.TillCode);
					}

					if (appUpdater != null && !string.IsNullOrEmpty(appUpdater.ClientIdentification) && BL.DBM.RasDialString == null)
					{
						// This version runs: the AppStarter's backup of the one before goes, with the
						// stop file it wrote, so the updater asks for the next version again.
						appUpdater.RemoveBackupFiles();
						appUpdater.ActivateUpdater();
					}

					BL.Display.TillClosed(BL.DB.Till);

					if (!BL.CloseApplicationInProgress)
						BL.InitMessageServiceProcessor(true);

					logoForm.ShowShopTill(BL.DBM.ShopCode, BL.DB.TillCode);
					if (BL.DB.Shop.UseP2PStaticAddresses)
					{
						if ((BL.MspIpAddress == null) || (string.IsNullOrWhiteSpace(BL.MspIpAddress.ToString())))
						{
							if (BL.MSP != null && string.IsNullOrWhiteSpace(BL.DB.Till.P2PIpAddress) && BL.MSP.Started)
							{
								BL.MsgWarning(Trl.T("ATTENTION!!!\nIf it is active the 'Use P2P static addresses' parameter on the shop configuration.\nYou must specify an IP address into the .ini file !"), Int32.MaxValue);
							}
						}
					}

					if (fastLoginForm != null && BL.DB.Till.LoginMode != DbTill.LoginModes.OFF && !UserInterfaceHelper.ShowFormBorders)
					{
						if (fastLoginForm.SetupForm(BL.DB.GetFastLoginOperators()))
						{
							fastLoginForm.Show();
						}
					}

					logoForm.Initializing = false;
					DM.EnableReaders();
					BL.DB.LogoutOperator();

					salesForm.EnablePrintButtons(BillButtonEnabled, ReceiptButtonEnabled, InvoiceButtonEnabled, BL.DB.Till.PrintoutMandatory);
					if (BL.CloseApplicationInProgress)
						return false;

					BL.DB.Suspensions?.CleanLocalLockFiles();
					if (!terminalMode && !allowSystemKeys)
						KeyboardHookHandler.RegisterHandler(ManageKeyboardHook);

					checkTimer.Start();
					return true;
				}
				else
					MessageBox.Show("File " + iniFileName + " not found!", "QUAVORIX FrontEnd", MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
				return false;
			}
			catch (Exception ex)
			{
				Trace.LogException(ex, "Application cannot be initialized!", true);
				return false;
			}
			finally
			{
				BL.InitializeApplicationInProgress = false;
			}
		}

		private bool ManageKeyboardHook(Message messageRaised)
		{
			bool alt = System.Windows.Forms.Control.ModifierKeys.HasFlag(System.Windows.Forms.Keys.Alt);
			bool ctrl = System.Windows.Forms.Control.ModifierKeys.HasFlag(System.Windows.Forms.Keys.Control);
			Keys vkCode = (Keys)(int)messageRaised.WParam;

			// Alt + F4
			if (alt && vkCode == Keys.F4)
				return true;
			// Alt + Tab
			if (alt && vkCode == Keys.Tab)
				return true;
			// Alt + Space
			if (alt && vkCode == Keys.Space)
				return true;
			// Ctrl + Escape
			if (ctrl && vkCode == Keys.Escape)
				return true;
			// Win
			if (vkCode == Keys.LWin || vkCode == Keys.RWin)
				return true;
			// Pause
			if (vkCode == Keys.Pause)
				return true;
			// Help
			if (vkCode == Keys.Help)
				return true;
			//Open Menu
			if (vkCode == Keys.Apps)
				return true;
			return false;
		}

		public bool CanKeepApplicationRunnig()
		{
			bool ret = true;
			if (!BL.DBM.RefreshingLocalDB && loadFromIniCompleted && BL.PrinterManager != null)
				ret = BL.PrinterManager.CanKeepApplicationRunnig();
			return ret;
		}
		#endregion
		#region Inactivity and event management
		public void ResetInactivity()
		{
			if (BL != null)
				BL.LastOperatorActivity = DateTime.Now.Ticks;
		}

		private void CloseAllForms()
		{
			iPopupLayerForm.CloseAllPopups();

			// Every window after the TouchKeyboardForm is closed, except TablesSelectionForm which
			// needs to closed with a different Close method. 
			bool touchKeyboardAlreadyFound = false;
			List<IWindow> forms = VisibleWindows;
			for (int i = forms.Count - 1; i >= 0; i--)
			{
				IWindow form = forms[i];
				if (form.Name == "TouchKeyboardForm")
					touchKeyboardAlreadyFound = true;
				else if (touchKeyboardAlreadyFound)
				{
					if (form.Name == "TablesSelectionForm")
						TableSelectionLogic.CloseForm();
					else
						form.Dispose();
				}
			}
		}

		bool IMessageFilter.PreFilterMessage(ref Message m)
		{
			if
			(
				m.Msg == (int)NativeWindowMessages.KEYDOWN ||
				m.Msg == (int)NativeWindowMessages.KEYUP ||
				m.Msg == (int)NativeWindowMessages.LBUTTONDOWN ||
				m.Msg == (int)NativeWindowMessages.LBUTTONUP
			    )
			{
				ResetInactivity();

				if (discardKeyMouseEvents)
					return true;
			}
			else
			{
				if (m.Msg == (int)NativeWindowMessages.ACTIVATE)
					ResetInactivity();
			}
			return false;
		}
		#endregion Inactivity and event management

		#region Remote Keypad - Events

		private void ManageKeyEvent(int keyChar)
		{
			if (TerminalManager.VisibleForms.Count == 0)
				return;
			KeyData keydata = null;
			if (keyChar >= '0' && keyChar <= '9')
			{
				keydata = new KeyData(KeyData.KeyChar);
				keydata.Chars = (keyChar - '0').ToString();
			}
			else if (keyChar == '\b')
				keydata = new KeyData(KeyData.KeyCancel);
			else if (keyChar == '\r')
				keydata = new KeyData(KeyData.KeyEnter);
			else if (keyChar == '\x1B')
				keydata = new KeyData(KeyData.KeyNotUsed);
			if (virtualKeys != null && keyChar <= 0)
			{
				for (int i = 0; i < virtualKeys.Length; i++)
				{
					DbEnhancedKey key = virtualKeys[i];
					if (i == -keyChar)
					{
						keydata = new KeyData();
						keydata.FunctionCode = key.FunctionNum;
						keydata.FunctionParameter = key.DataID;
						keydata.SecondaryFunctionParameter = key.SecondaryDataID;
						if (keydata.FunctionCode == KeyData.KeyArticle)
							keydata.ArticleCode = key.ArticleCode;
						if (keydata.FunctionCode == KeyData.KeyChar)
							keydata.Chars = key.KeyText.TrimEnd();
						keydata.AccessLevel = key.AccessLevel;
						break;
					}
				}
			}

			if (keydata == null)
				return;
			IWindow iform = TerminalManager.VisibleForms[0];
			if (iform is RemoteNumericKeypadForm)
			{
				((RemoteNumericKeypadForm)iform).ManageKeyboardKey(keydata);
				return;
			}
			if (iform is RemoteAlphaKeypadForm)
			{
				((RemoteAlphaKeypadForm)iform).ManageKeyboardKey(keydata);
				return;
			}
			if (iform is RemoteMessageBoxForm)
			{
				((RemoteMessageBoxForm)iform).ManageKeyboardKey(keydata);
				return;
			}
			if (iform is RemoteSplitterForm)
			{
				if (BL.SM != null)
				BL.SM.SplitFormProcessKey(keydata);
				return;
			}
			if (iform.Name == "TouchKeyboardForm"  || iform.Name == "KeyboardLayerForm")
			{
				if (BL.CurrentTransaction != null)
					BL.ProcessKey(keydata);
				return;
			}
		}
		#endregion Remote Keypad - Events

		#region Misc methods

		/// <summary>
		/// Does a max number of times the Application.DoEvents with a Thread.Sleep between them
		/// This method has been created to allow frontend's forms very quick to appear and have
		/// their paint events out even if a very long code block is executed after.
		/// Example: code is executing the closure of a transaction with a long printout that
		/// requires several seconds. We need to leave visible the form "Printing in progress"
		/// before starting the closure procedure.
		/// </summary>
		/// <param name="times"></param>
		/// <param name="sleep"></param>
		private void SafeDoEvents(int times, int sleep)
		{
			if (!Monitor.TryEnter(this))
				return;
			if (!discardKeyMouseEvents)
			{
				discardKeyMouseEvents = true;
				try
				{
					for (int i = 0; i < times; i++)
					{
						ApplicationEx.DoEvents();
						Thread.Sleep(sleep);
					}
				}
				finally
				{
					discardKeyMouseEvents = false;
				}
			}

			Monitor.Exit(this);
		}

		private void GetActiveButtons(ref bool billActive, ref bool receiptActive, ref bool invoiceActive)
		{
			billActive = false;
			receiptActive = false;
			invoiceActive = false;
			switch (BL.GetCurrentPrintout(BL.CurrentTransaction))
			{
				case DbPayment.PrintoutType.BILL:
					if (this.BillButtonEnabled)
						billActive = true;
					else if (this.ReceiptButtonEnabled)
						receiptActive = true;
					else if (this.InvoiceButtonEnabled)
						invoiceActive = true;
					break;
				case DbPayment.PrintoutType.RECEIPT:
					if (this.ReceiptButtonEnabled)
						receiptActive = true;
					else if (this.InvoiceButtonEnabled)
						invoiceActive = true;
					else if (this.BillButtonEnabled)
						billActive = true;
					break;
				case DbPayment.PrintoutType.INVOICE:
					if (this.InvoiceButtonEnabled)
					{
						invoiceActive = true;
						if (DM.FiscalPrinter != null && !DM.FiscalPrinter.ManagesDirectInvoices)
							if (this.BillButtonEnabled)
								billActive = true;
					}
					else if (this.ReceiptButtonEnabled)
						receiptActive = true;
					else if (this.BillButtonEnabled)
						billActive = true;
					break;
				case DbPayment.PrintoutType.KEEP_DEFAULT:
					throw new InvalidOperationException("Error while trying to get current printout, KeepDefault returned");
			}
		}

		private void SetPrintButtons()
		{
			bool billActive = false;
			bool receiptActive = false;
			bool invoiceActive = false;
			GetActiveButtons(ref billActive, ref receiptActive, ref invoiceActive);

			if (BL.CurrentTransaction.ManualPrintoutSelected != DbPayment.PrintoutType.KEEP_DEFAULT)
				Trace.Trc(
					"Set printout button to :\n" +
					"Bill    = {0}\n" +
					"Receipt = {1}\n" +
					"Invoice = {2}",
					billActive, receiptActive, invoiceActive);
			if (salesForm != null)
				salesForm.SetPrintButtons(billActive, receiptActive, invoiceActive);
		}

		///<summary>
		///Sets new printer buttons description regarding manual key last pressed.
		///</summary>
		private void SetPrintButtonsByKey()
		{
			if (salesForm != null)
				salesForm.SetPrintButtons(BL.ManualBillActive, BL.ManualReceiptActive, BL.ManualInvoiceActive);
		}

		private bool IsPrinterSelected(DbPayment.PrintoutType printout)
		{
			bool billActive = false;
			bool receiptActive = false;
			bool invoiceActive = false;
			GetActiveButtons(ref billActive, ref receiptActive, ref invoiceActive);
			if (printout == DbPayment.PrintoutType.BILL)
				return billActive;
			if (printout == DbPayment.PrintoutType.RECEIPT)
				return receiptActive;
			if (printout == DbPayment.PrintoutType.INVOICE)
				return invoiceActive;
			return false;
		}

		private List<IWindow> VisibleWindows
		{
			get
			{
				if (terminalMode)
					return TerminalManager.VisibleForms;
				else
				{
					List<IWindow> forms = new List<IWindow>();
					lock (UserInterfaceHelper.VisibleForms)
						foreach (Form form in UserInterfaceHelper.VisibleForms)
							if (!form.IsDisposed)
								forms.Add(new WindowWrapper(form));
					return forms;
				}
			}
		}

		private string TopmostWindowName
		{
			get
			{
				List<IWindow> forms = VisibleWindows;
				if (forms.Count > 0)
					return forms[0].Name;
				return "";
			}
		}

		private void CheckProcedure(object sender, System.Timers.ElapsedEventArgs e)
		{
			if (checkTimer == null)
				return;
			lock (checkTimer)
			{
				CheckVisibleForms();

				// Checks idle times
				if (BL.DB.Till != null)
					if (BL.DB.Till.LogoutTimeout > 0 || BL.DB.Till.PauseTimeout > 0)
						if (BL.CurrentTransaction != null)
						{
							int diff = (int)((DateTime.Now.Ticks - BL.LastOperatorActivity) / 10000000);
							int pauseTimeout = BL.DB.Till.PauseTimeout;
							int logoutTimeout = BL.DB.Till.LogoutTimeout;
							if (BL.DB.Till.PauseTimeout > 0 && !BL.TillPaused)
								logoutTimeout = 1000000;
							if (logoutTimeout == 0)
								logoutTimeout = 1000000;
							if (BL.DB.Till.PauseTimeout > 0 && BL.TillPaused)
								pauseTimeout = 1000000;
							if (pauseTimeout == 0)
								pauseTimeout = 1000000;
							if (diff > pauseTimeout || diff > logoutTimeout)
							{
								// Reset the inactivity timers in any case
								BL.LastOperatorActivity = DateTime.Now.Ticks;

								if (VisibleWindows.Count > 0)
								{
									bool discardOperation = true; // Wait to decide what to do based on existing info
									IWindow iform = VisibleWindows[0];
									if (BL.InTotalState)
										discardOperation = false;
									if (BL.CurrentTransaction.ResumeType == TransactionResumeData.DeleteTypes.TOTALIZED)
										discardOperation = false;
									if (BL.CurrentTransaction.ResumeType == TransactionResumeData.DeleteTypes.STORNO)
										discardOperation = false;
									if (BL.CurrentTransaction.SplitNum > 0) // Is in split mode
										discardOperation = false;
									if (BL.CurrentOperator != null && BL.CurrentOperator.LoginWithKey) // Don't apply in case the login was with the key
										discardOperation = false;
									if (discardOperation)
										discardOperation = iform.Name == "PopupLayerForm" ||
											iform.Name == "TouchKeyboardForm" ||
											iform.Name == "PauseForm" ||
											iform.Name == "TablesSelectionForm";
									if (discardOperation && iform.Name == "PopupLayerForm" && iform.IsModal)
										discardOperation = false;
									bool returnToFrontEnd = discardOperation;
									// Exception to the previous rule if some articles exists
									if (discardOperation)
										if (BL.CurrentTransaction.HasDataDefined)
											if (!BL.DB.Till.SuspendOperator)
												if (BL.CurrentTransaction.Table == null)
													discardOperation = false;
									// Pause the system
									if (returnToFrontEnd && diff > pauseTimeout)
										AsyncInvoke(new SimpleDelegate(BL.OperatorPause), null);
									// Logout the operator
									else if (discardOperation && diff > logoutTimeout)
									{
										if (BL.TillPaused)
										{
											IObjectResult result = null;
											foreach (IWindow window in VisibleWindows)
												if (window.Name == "PauseForm")
												{
													if (window is WindowWrapper)
														result = (IObjectResult)((WindowWrapper)window).Form;
													else
														result = (IObjectResult)window;
													break;
												}
											if (result != null)
											{
												result.ObjectResult = BL.CurrentOperator;
												ApplicationEx.DoEvents();
											}
										}
										BL.OperatorLogout();
									}
								}
							}
						}

				try
				{
					// Check if prelist developed must be automatically reset
					if (!terminalMode && BL.DB.Till != null && BL.CurrentTransaction != null &&
						!BL.CurrentTransaction.HasDataDefined && !BL.IsDataBuffered)
					{
						int diff = Convert.ToInt32((DateTime.Now - BL.CurrentTransaction.CreationTimestamp).TotalSeconds);
						if (BL.DB.Till.TotalTimeout > 0 && diff > BL.DB.Till.TotalTimeout)
						{
							BL.Display.TillOpened(BL.DB.Till);
							BL.UserDisplay.TillOpened(BL.DB.Till);
						}
					}
				}
				catch
				{
				}
				#region Download distribution sets
				DumpProcessInfo();

				if (!downloadingDistributionSets && Monitor.TryEnter(DistributionsNeeded, 500))
				{
					try
					{
						bool startDownload = false;
						foreach (DistributionDownload set in DistributionsNeeded)
						{
							if (!set.Downloaded)
							{
								startDownload = true;
								Trace.TrcFull("## Distribution Sets. Starting download because of item {0} to download", set.SetID);
								break;
							}
							if (set.AssociatedPanels.Count > 0)
							{
								foreach (DistributionDownloadPanel panel in set.AssociatedPanels)
								{
									if (!panel.Activated)
									{
										startDownload = true;
										Trace.TrcFull("## Distribution Sets. Starting download because of non activated panel (set {0}, number of panels {1})", set.SetID, set.AssociatedPanels.Count);
										break;
									}
								}
								if (startDownload)
									break;
							}
						}
						if (startDownload)
							distributionSetDownloadTimer = new Timer(new TimerCallback(DownloadDistributionSets), null, 0, Timeout.Infinite);
					}
					finally
					{
						Monitor.Exit(DistributionsNeeded);
					}
				}
				#endregion Download distribution sets
			}
		}

		private void CheckVisibleForms()
		{
			if (this.popupForm != null && !this.popupForm.Visible && this.touchForm != null && this.touchForm.FakeModal)
			{
				Trace.Trc("WARNING: The FakeModal status of the keyboard was reset");
				this.touchForm.FakeModal = false;
			}
		}

		public static System.Windows.Forms.Form OwnerForm
		{
			get { return UserInterfaceHelper.GetTopmostForm(new HashSet<Type> { typeof(WarningForm) }); }
		}
		#endregion
	}
}
