/*
 * Reads the front end's INI configuration one parameter line at a time and routes each named entry
 * to BL, to the device manager DM, to the translator Trl or to the Trace settings. Failed lines
 * and leftover parameters are reported in message boxes. Command-line switches are parsed
 * separately and write into some of the same settings: the connection parameters, the till and
 * shop codes and the INI file name. The PEER2PEER entry sets OnPauseDisableP2P, which StopMSP and
 * ResumeMSP read together with lastStatusFunction so that pausing and resuming alternate. The
 * remaining methods send exceptions to a plugin hook or to dialogs, and trace the entry assembly's
 * references.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.IO;
using System.Net;
using System.Windows.Forms;
using System.Diagnostics;
using System.Reflection;
using System.Text;
using Microsoft.Win32;
using QUAVORIX.DbHelper;
using QUAVORIX.Debug;
using QUAVORIX.Utilities;
using QUAVORIX.Translation;
using QUAVORIX.Messaging;
using QUAVORIX.GraphicsHelper;
using QUAVORIX.Update.Components;

using QUAVORIX.FrontEnd.UserInterface.Interfaces;
using QUAVORIX.FrontEnd.BusinessLogic;
using QUAVORIX.FrontEnd.Terminal;
using QUAVORIX.FrontEnd.DeviceManager;
using QUAVORIX.FrontEnd.Server;
using QUAVORIX.Core.Configuration.Options;
using Trace = QUAVORIX.Debug.Trace;

namespace QUAVORIX.FrontEnd
{
	public partial class Coordinator : IMessageFilter
	{        
        /// <summary>
        /// Each IniValue is handled on its own: a plugin hook may consume it first, then a switch
        /// on its name applies it. Afterwards, either the whole line is reported as invalid (rVal
        /// false) or every parameter still left in v.Parameters is reported one by one. Handlers
        /// call v.Clear() once they have consumed an entry, since anything left shows up as an
        /// error. Exceptions are caught per line, so one bad line never stops later lines from
        /// being parsed.
        /// </summary>
        private void ParseIni(TextReader iniData, string fileName)
        {
            IniReader iniReader = new IniReader(iniData);
            IniValue v;
            // Collects the text of every named line so the whole configuration can be traced once,
            // after the loop ends.
            StringBuilder argInforamion = new StringBuilder();
            // ReadParam returning null marks the end of the input; the loop has no other exit.
            for (; (v = iniReader.ReadParam()) != null; )
            {
                // Starts true, so a line that no case marks as failed goes on to the
                // leftover-parameter check.
                bool rVal = true;

                try
                {
                    if (configurationLogger != null)
                        configurationLogger.LogConfigurationLine("9.INI parameters", v.Name, v.Line);

                    // Lines with an empty name skip both the trace buffer and the plugin hook. In
                    // the switch they reach default, where the same empty-name check keeps them
                    // from the plugin manager, so they are accepted silently unless parameters
                    // remain.
                    if (v.Name != "")
                    {
                        argInforamion.AppendLine("  " + v.Line);

                        // When a plugin claims the parameter, continue skips the switch and the
                        // error reporting below, so none of the line's parameters are reported as
                        // invalid.
                        if (BL.PM.BeforeProcessIniParameter(v))
                        {
                            Trace.Trc("INI Parameter {0} was processed by a plugin", v.Name);
                            continue;
                        }
                    }

                    switch (v.Name)
                    {
                        case "PRINTERSERVER":
                            {
                                DM.PrinterServerAddress = v.ValueOf("Address");
                                // The port defaults to 9080; non-numeric text throws, and the
                                // catch below turns that into an invalid-line error.
                                int iPort = Convert.ToInt32(v.ValueOf("Port", "9080"));
                                // Applies only while no port is set. PEER2PEER assigns
                                // MspNetworkPort unconditionally, so its port wins in either line
                                // order unless it is 0.
                                if (BL.MspNetworkPort == 0)
                                    BL.MspNetworkPort = iPort; 
                                break;
                            }
                        case "TERMINALSERVER":
                            {
                                // The values are discarded and the entry is not applied here; the
                                // reads matter only through how ValueOf affects the parameters
                                // checked after the switch.
                                v.ValueOf("Address");
                                v.ValueOf("Port");
                                v.ValueOf("Protocol");
                                v.ValueOf("Width");
                                v.ValueOf("Height");
                                v.ValueOf("TraceBitmaps");
                                v.ValueOf("ImageFormat");
                                v.ValueOf("PingInterval");
                                v.ValueOf("KeysPopup");
                                break;
                            }
                        case "AUTOUPDATE":
                            {
                                // ParseAutoUpdate handles the entry, and Clear then drops all of
                                // its parameters so none are reported as unknown.
                                ParseAutoUpdate(v);
                                v.Clear();
                                break;
                            }
                        case "SERVER":
                            {
                                // Only the first SERVER line takes effect, and only if no
                                // connection is set yet, for example by the /db: switch when the
                                // command line was parsed earlier. Later lines are cleared without
                                // effect.
                                if (BL.DBM.ConnectionParameter == null)
                                {
                                    // Both flags are case-insensitive YES tests, so any other
                                    // text, or a missing key, means false.
                                    bool bIsCompressed = (v.ValueOf("Compressed", "NO").ToUpper() == "YES");
									bool bIsEncrypted = (v.ValueOf("Encrypted", "NO").ToUpper() == "YES");
                                    string sFallback = v.ValueOf("Fallback");

                                    // The first entry of Parameters is used for both of the first
                                    // two constructor arguments. A SERVER line with no parameters
                                    // throws here and is reported as invalid.
                                    string sDbString = v.Parameters[0];

									BL.DBM.ConnectionParameter = new QUAVORIX.Utilities.ConnectionParameters(sDbString, sDbString, bIsCompressed, bIsEncrypted, sFallback);
                                }

                                v.Clear();
                                break;
                            }
                        case "CONNECTANDSEND":
                            {
                                // An empty RasDial string is stored when the key is absent.
                                BL.DBM.RasDialString = v.ValueOf("RasDial", "");
                                BL.DBM.TryWLan = (v.ValueOf("WLAN", "NO").ToUpper() == "YES");
                                break;
                            }
                        case "WEIGHTBARCODE":
                            {
                                BL.DB.SetWeightBarcodeParameter(v.ValueOf("Prefix", ""));
                                break;
                            }
                        case "PRICEBARCODE":
                            {
                                BL.DB.SetPriceBarcodeParameter(v.ValueOf("Prefixes", ""));
                                BL.DB.SetIncludeExchangePrefixes((v.ValueOf("IncludePrefixes", "NO").ToUpper() == "YES"));
                                BL.DB.SetExchangeRateBarcodeParameter(v.ValueOf("ExchangeRate", ""));
                                break;
                            }
                        case "PEER2PEER":
                            {
                                string sAddress = v.ValueOf("Address");
                                // Address is optional: when ValueOf yields null, BL.MspIpAddress
                                // keeps its previous value, while a malformed address makes
                                // IPAddress.Parse throw and fails the line.
                                if (sAddress != null) BL.MspIpAddress = IPAddress.Parse(sAddress);
                                string sBroadcastAdress = v.ValueOf("BroadcastAddress", "239.255.255.255");
                                BL.MspBroadcastAddress = IPAddress.Parse(sBroadcastAdress);

                                // Defaults to 10000; non-numeric text throws before the range
                                // warning is reached.
                                BL.MspNetworkPort = Convert.ToInt32(v.ValueOf("Port", "10000"));
                                // The port is only warned about, never rejected, so an
                                // out-of-range value is still kept. The upper limit is 65535.
                                if (BL.MspNetworkPort < 1025 || BL.MspNetworkPort > 65535)
                                {
                                    MessageBoxHandler(new MessageBoxParameters(Trl.TS("Warning!!!\nThe Peer2Peer PORT parameter {0} is not in the valid range.", BL.MspNetworkPort)));
                                }

                                // StopMSP and ResumeMSP read this later to decide whether pausing
                                // the device also stops peer-to-peer traffic.
                                OnPauseDisableP2P = (v.ValueOf("OnPauseDisableP2P", "NO").ToUpper() == "YES");

                                // The registration broadcast interval defaults to 120 when the key
                                // is absent.
                                BL.MspRegistrationBroadcastInterval = Convert.ToInt32(v.ValueOf("Registration", "120"));

                                // NodeType takes precedence, and the MobileDevice flag is
                                // consulted only when NodeType is empty or absent. NodeType=Slave
                                // gives Slave; no NodeType with MobileDevice=yes gives
                                // MobileDevice; any unrecognised NodeType text falls back to
                                // Server.
                                string nodeType = v.ValueOf("NodeType", "").ToUpper();
                                if (nodeType == "")
                                {
                                    string mobileDevice = v.ValueOf("MobileDevice", "").ToUpper();
                                    if (mobileDevice == "YES")
                                    {
                                        BL.NodeType = MSPNodeType.MobileDevice;
                                        Trace.Trc("*****   This till is a Mobile Device Node   *****");
                                    }
                                    else
                                    {
                                        BL.NodeType = MSPNodeType.Server;
                                    }
                                }
                                else if (nodeType == "MOBILEDEVICE")
                                {
                                    BL.NodeType = MSPNodeType.MobileDevice;
                                    Trace.Trc("*****   This till is a Mobile Device Node   *****");
                                }
                                else if (nodeType == "SLAVE")
                                {
                                    BL.NodeType = MSPNodeType.Slave;
                                    Trace.Trc("*****   This till is a Slave Node   *****");
                                }
                                else
                                {
                                    BL.NodeType = MSPNodeType.Server;
                                }

                                // Defaults to 120 and is kept on the coordinator rather than on
                                // BL.
                                this.screenGrabberInterval = Convert.ToInt32(v.ValueOf("ScreenGrabberInterval", "120"));

                                break;
                            }
                        case "CONFIGURATION":
                            {
                                // A missing Path stores an empty string, and Clear then discards
                                // any other keys on the line.
                                BL.DBM.ConfigurationPath = v.ValueOf("Path", "");
                                v.Clear();
                                break;
                            }
                        case "COPYTRANSACTION":
                            {
                                BL.DB.CopyTransactionPath = v.ValueOf("Path", "");
                                v.Clear();
                                break;
                            }
                        case "BACKUPPATH":
                            {
                                // Path has no default here and the line is not cleared, so keys
                                // other than the ones read stay subject to the leftover report.
                                BL.DBM.BackupPath = v.ValueOf("Path");
                                BL.JM.BackupJournals = v.ValueOf("Journals", "").ToUpper() == "YES";
                                break;
                            }
                        case "SHOP":
                            {
                                // Parsing and re-formatting normalises the code, so "007" is
                                // stored as "7"; non-numeric text throws and the line is reported
                                // as invalid.
                                BL.DBM.ShopCode = int.Parse(v.Parameters[0]).ToString();
                                v.Clear();
                                break;
                            }
                        case "TILL":
                            {
                                // Normalised like the shop code, so "0012" becomes "12".
                                BL.DBM.TillCode = int.Parse(v.Parameters[0]).ToString();
                                v.Clear();
                                break;
                            }
                        case "MSR":
                            // Device entries are passed by ref so the device manager can change v,
                            // such as its ErrorDescription; a false return reports the whole line.
                            rVal = DM.AddCardReader(ref v);
                            break;
                        // Many device names are accepted both with and without an underscore.
                        case "NOTE_ACCEPTOR":
                        case "NOTEACCEPTOR":
                            rVal = DM.AddNoteAcceptor(ref v);
                            break;
                        case "PRINTSETTINGS":
                        case "PRINT_SETTINGS":
                            // HandlePrintSettings receives v by value and does not clear it.
                            rVal = this.HandlePrintSettings(v);
                            break;
                        case "PRINTER":
                            rVal = DM.AddPrinter(ref v);
                            break;
                        case "FISCAL_PRINTER":
                        case "FISCALPRINTER":

                            // if an error occurs while opening the printer, keep trying until the printer goes online
                            IniValue saveV;
                            do
                            {
                                // A copy is taken before every attempt because AddFiscalPrinter
                                // receives v by reference and may alter it. Restoring the copy
                                // after a failure lets the next attempt start from the original
                                // line. There is no retry limit, so parsing stays here until the
                                // add succeeds.
                                saveV = v.GetACopy();

                                rVal = DM.AddFiscalPrinter(ref v);
                                if (!rVal)
                                {
                                    // The text is built from v before it is restored, so it shows
                                    // the description set by the failed attempt.
                                    MessageBoxHandler(new MessageBoxParameters(Trl.TS("Error while processing command {0}:\n\n{1}\n{2}\n\nPlease check the fiscal printer", v.NumLine, v.Line, v.ErrorDescription), MessageBoxParameters.Icons.Error));
                                    v = saveV;
                                }
                            }
                            while (!rVal);

                            break;
                        case "SWEDISHFISCALUNIT":

                            // if an error occurs while opening the printer, keep trying until the printer goes online
                            IniValue saveVv;
                            do
                            {
                                // Same copy-and-retry pattern as the fiscal printer, with the
                                // dialog naming the fiscal unit.
                                saveVv = v.GetACopy();

                                rVal = DM.AddSwedishFiscalUnit(ref v);
                                if (!rVal)
                                {
                                    MessageBoxHandler(new MessageBoxParameters(Trl.TS("Error while processing command {0}:\n\n{1}\n{2}\n\nPlease check the fiscal unit", v.NumLine, v.Line, v.ErrorDescription), MessageBoxParameters.Icons.Error));
                                    v = saveVv;
                                }
                            }
                            while (!rVal);

                            break;
                        case "TICKETPRINTER":
                        case "TICKET_PRINTER":
                            rVal = DM.AddTicketPrinter(ref v);
                            break;
                        case "PAGER":
                            rVal = DM.AddPagerDevice(ref v);
                            break;
                        case "BARCODE":
                            rVal = DM.AddBarcodeReader(ref v);
                            break;
                        case "WAITER_KEY":
                        case "WAITERKEY":
                            rVal = DM.AddWaiterKey(ref v);
                            break;
                        case "SCALE":
                            rVal = DM.AddScale(ref v);
                            break;
                        case "TAREBARCODE":
                            // Length falls back to the "Length" key when "Lenght" is absent, and
                            // every numeric field defaults to 0; non-numeric text throws and fails
                            // the line.
                            TareBarcodeOptions tareBarcode = new TareBarcodeOptions
                            {
                                Length = Convert.ToInt32(v.ValueOf("Lenght", v.ValueOf("Length", "0"))),
                                IdStart = Convert.ToInt32(v.ValueOf("IdPosition", "0")),
                                IdPattern = v.ValueOf("IdPattern", ""),
                                TareStart = Convert.ToInt32(v.ValueOf("TareStart", "0")),
                                TareLenght = Convert.ToInt32(v.ValueOf("TareLength", "0"))
                            };
                            // On failure the options object's own ErrorDescription is copied to v
                            // for the error dialog. ScanTimeout is applied only after success.
                            rVal = DM.SetScaleTareBarcode(tareBarcode);
                            if (!rVal)
                                v.ErrorDescription = tareBarcode.ErrorDescription;
                            if (rVal)
                            {
                                BL.DB.ScaleTareScanTimeout = Convert.ToInt32(v.ValueOf("ScanTimeout", "0"));
                            }
                            break;
                        case "DISPLAY":
                            rVal = DM.AddDisplay(ref v);
                            break;
                        case "DRAWER":
                            rVal = DM.AddDrawer(ref v);
                            break;
                        case "DRAWERWAIT":
                            // The first parameter is the wait time; non-numeric text or an empty
                            // parameter list throws and fails the line.
                            DM.DrawerEnquiryWaitTime = Convert.ToInt32(v.Parameters[0]);
                            v.Clear();
                            break;
                        case "CREDITCARD_AUTHORIZATION":
                        case "CREDITCARDAUTHORIZATION":
                            rVal = DM.AddCreditCard(ref v);
                            break;
                        case "COIN_DISPENSER":
                        case "COINDISPENSER":
                            rVal = DM.AddCoinDispenser(ref v);
                            break;
                        case "DRINK_DISPENSER":
                        case "DRINKDISPENSER":
                            rVal = DM.AddDrinkDispenser(ref v);
                            break;
                        case "PAY_AT_TABLE":
                        case "PAYATTABLE":
                            rVal = DM.AddPayAtTable(ref v);
                            break;
                        case "LANGUAGE":
                            // On failure the parameters are left in place, but since rVal is false
                            // only the whole-line error with the invalid-language text is shown.
                            rVal = Trl.SetLanguage(v.Parameters[0]);
                            if (rVal)
                            {
                                v.Clear(); // clear parameters already processed - if rVal = false then the processing will go on to return an error to frontend
                                BL.DB.DefaultLanguage = Trl.GetSystemLanguage();
                            }
                            else
                                v.ErrorDescription = "Invalid language '" + v.Parameters[0] + "'";
                            break;
                        case "DICTIONARY":
                            // File names come from the raw line split on single spaces, skipping
                            // the first token, with empty tokens ignored. For "DICTIONARY a.dic
                            // b.dic" the pieces are "DICTIONARY", "a.dic", "" and "b.dic", so
                            // a.dic and b.dic are loaded. rVal ends with the result of the last
                            // file attempted, and stays true when no file is listed.
                            string[] dictionaryFiles = v.Line.Split(' ');
                            for (int j = 1; j < dictionaryFiles.Length; j++)
                            {
                                if (dictionaryFiles[j] != "")
                                {
                                    rVal = Trl.LoadCustomDictionary(dictionaryFiles[j]);
                                    if (rVal)
                                    {
                                        v.Clear(); // clear parameters already processed - if rVal = false then the processing will go on to return an error to frontend

                                        // Runs after every successful load, so with several files
                                        // both languages are reapplied once per file.
                                        ChangeOperatorLanguage(Trl.OperatorLanguageID, true);
                                        Trl.SetLanguage(GetLanguage());
                                    }
                                    else
                                        v.ErrorDescription = "Dictionary file '" + dictionaryFiles[j] + "' not found!";
                                }
                            }
                            break;
                        case "SCREENSIZE":
                        case "SCREENLAYOUT":
                            // SCREENSIZE and SCREENLAYOUT are accepted and all their parameters
                            // discarded.
                            v.Clear();
                            break;

                        case "DEVICE":
                            // ApplyDPI defaults to yes and AllowSystemKeys to no. HwAcceleration
                            // is passed as read, and SetVideoHwAcceleration leaves the registry
                            // alone when that value is null.
                            DPIManager.ApplyDPI = (v.ValueOf("ApplyDPI", "YES").ToUpper() == "YES");
                            this.allowSystemKeys = (v.ValueOf("AllowSystemKeys", "NO").ToUpper() == "YES");
                            this.SetVideoHwAcceleration(v.ValueOf("HwAcceleration"));
                            break;
                        case "PLUGINS":

                            var pluginPath = v.ValueOf("Path");
                            var pluginAssembly = v.ValueOf("Assembly");

                            break;
                        case "BACKGROUND":
                            v.Clear();
                            break;
                        case "TRACE":
                            // An unrecognised level marks the line invalid, but the other trace
                            // keys below are still read and applied.
                            switch (v.ValueOf("Level").ToUpper())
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
                                    rVal = false;
                                    break;
                            }
                            Trace.PrintThreadID = v.ValueOf("PrintThreadID", "").ToUpper() == "YES";
                            Trace.PrintPluginsInvokeInFullTraces = v.ValueOf("PrintPluginsInvokeInFullTraces", "").ToUpper() == "YES";
                            // Each size limit uses its current value as the default, so omitted
                            // keys keep the existing limits. An int.Parse failure fails the line
                            // after the keys above it have already been applied.
                            Trace.MaxChunkSizeMB = int.Parse(v.ValueOf("MaxChunkSizeMB", Trace.MaxChunkSizeMB.ToString()));
                            Trace.MaxChunksNumber = int.Parse(v.ValueOf("MaxChunksNumber", Trace.MaxChunksNumber.ToString()));
                            Trace.LastChunkMaxSizeMB = int.Parse(v.ValueOf("LastChunkMaxSizeMB", Trace.LastChunkMaxSizeMB.ToString()));
                            break;
                        case "DONTSYNCDATETIME":
                            // The flag is set by the presence of the line alone; any parameters on
                            // it are left to be reported.
                            BL.DB.DontSyncDateTime = true;
                            break;
                        default:
                            // Unknown names go to the plugin manager, whose result decides whether
                            // the line is reported as invalid.
                            if (v.Name != "")
                                rVal = BL.PM.ProcessUnknownIniParameter(v);
                            break;
                    }
                }
                catch (Exception e)
                {
                    // Any exception from a handler becomes a line error whose description is the
                    // exception message.
                    rVal = false;
                    v.ErrorDescription = e.Message;
                }

                // The two reports exclude each other: a failed line is shown once as a whole,
                // while a successful one yields one dialog per parameter still present.
                if (rVal == false)
                    MessageBoxHandler(new MessageBoxParameters(Trl.TS("Invalid command at line {0} of file\n{1}:\n\n{2}\n{3}", v.NumLine, fileName, v.Line, v.ErrorDescription), MessageBoxParameters.Icons.Error));
                else
                {
                    for (int j = 0; j < v.Parameters.Count; j++)
                    {
                        // ErrorDescription is reused to build the parameter text: a parameter
                        // "Port" with value "10" shows as "Port=10", and one with an empty value
                        // shows as its name alone.
                        v.ErrorDescription = v.Parameters[j];
                        if (v.Values[j] != "")
                            v.ErrorDescription += "=" + v.Values[j];
                        MessageBoxHandler(new MessageBoxParameters(Trl.TS("Invalid parameter '{0}'\nat line {1} of file {2}:\n\n{3}", v.ErrorDescription, v.NumLine, fileName, v.Line), MessageBoxParameters.Icons.Error));
                    }
                }
            }

            Trace.Trc("Ini configuration:" + Environment.NewLine + fileName + Environment.NewLine + argInforamion.ToString());
		}

        /// <summary>
        /// Reads PAGESIZEOVERRIDE with a default of -1, and collapses zero and negative values to
        /// -1, which leaves BL.PageSizeOverride untouched. So "0" and a missing key change nothing,
        /// while "66" sets it to 66. Only text that is not an integer returns false, which ParseIni
        /// reports as an invalid line.
        /// </summary>
        private bool HandlePrintSettings(IniValue param)
        {
            int val;
            if (int.TryParse(param.ValueOf("PAGESIZEOVERRIDE", "-1"), out val))
            {
                val = val > 0 ? val : -1;
                if (val != -1)
                    BL.PageSizeOverride = val;

                return true;
            }
            return false;
        }

		/// <summary>
		/// Sets the video driver's Acceleration.Level value under HKLM from the DEVICE line's
		/// HwAcceleration text. The driver key is found through the \Device\Video0 entry of the
		/// video device map. The value is written only when it differs from the stored one, and 0
		/// removes it instead of writing it. Each failure, from non-numeric text to a missing key
		/// or refused write access, is traced and swallowed, so configuration parsing continues.
		/// </summary>
		private void SetVideoHwAcceleration(string value)
		{
            if (value == null)
                return;

			try
			{
				Trace.TrcFull("Setting HW Acceleration to {0}", value);

				// Parsed before any registry access, so non-numeric text ends in the outer catch
				// without touching the registry.
				int intValue = int.Parse(value);

				string devSubKeyName;
				using (RegistryKey mapKey = Registry.LocalMachine.OpenSubKey("HARDWARE\\DEVICEMAP\\VIDEO", false))
				{
					if (mapKey == null)
					{
						Trace.Trc(@"HKLM\HARDWARE\DEVICEMAP\VIDEO registry key not found");
						return;
					}
					devSubKeyName = mapKey.GetValue(@"\Device\Video0") as string;
				}
				if (devSubKeyName == null)
				{
					Trace.Trc(@"HKLM\HARDWARE\DEVICEMAP\VIDEO[\DEVICE\Video0] registry value not found");
					return;
				}

				// Uppercasing makes both Replace calls match regardless of case, and together they
				// turn the stored path into one relative to HKLM. For example,
				// "\Registry\Machine\System\ControlSet001\X" becomes "SYSTEM\CurrentControlSet\X".
				// Registry key names are case-insensitive, so the uppercased path still opens.
				devSubKeyName = devSubKeyName.ToUpper();
				devSubKeyName = devSubKeyName.Replace(@"\REGISTRY\MACHINE\", "");
				devSubKeyName = devSubKeyName.Replace(@"\CONTROLSET001\", @"\CurrentControlSet\");

				object oldValue;
				// The key is opened read-only first, so the write-mode open below is attempted
				// only when a change is needed.
				using (RegistryKey devKey = Registry.LocalMachine.OpenSubKey(devSubKeyName, false))
				{
					if (devKey == null)
					{
						Trace.Trc(@"HKLM\{0} registry key not found", devSubKeyName);
						return;
					}
					oldValue = devKey.GetValue("Acceleration.Level");
				}

				// A missing stored value counts as different, so HwAcceleration=3 with nothing
				// stored writes 3. With 0 requested and nothing stored, the block is entered but
				// neither branch runs.
				if (oldValue == null || intValue != Convert.ToInt32(oldValue))
				{
					try
					{
						// We need write permissions in order to change the value
						using (RegistryKey devKeyWrite = Registry.LocalMachine.OpenSubKey(devSubKeyName, true))
						{
							// A non-zero level is written as a DWORD, while 0 means removing the
							// existing value rather than storing 0.
							if (intValue != 0)
							{
								Trace.Trc("Changing {0} from '{1}' to '{2}'", "Acceleration.Level", oldValue, intValue);
								devKeyWrite.SetValue("Acceleration.Level", value, RegistryValueKind.DWord);
							}
							else if (oldValue != null)
							{
								Trace.Trc("Removing {0} value from registry", "Acceleration.Level");
								devKeyWrite.DeleteValue("Acceleration.Level");
							}
						}
					}
					catch (Exception ex)
					{
						Trace.LogException(ex, string.Format(@"Cannot open the key HKLM\{0} in write mode", devSubKeyName), false);
					}
				}
			}
			catch (Exception e)
			{
				Trace.LogException(e, false);
			}

		}

		/// <summary>
		/// Pauses peer-to-peer traffic only when an MSP instance exists, it is not already stopped
		/// and OnPauseDisableP2P was set by the PEER2PEER line. lastStatusFunction lets a stop
		/// follow only the initial state or a resume, so repeated pause calls do nothing until
		/// ResumeMSP runs.
		/// </summary>
		internal void StopMSP()
        {
            if (BL.MSP != null && BL.DB.MSPStopped == false && OnPauseDisableP2P == true)
            {
                if (this.lastStatusFunction == "" || this.lastStatusFunction == "ResumeMSP")
                {
                    this.lastStatusFunction = "StopMSP";

                    BL.P2PM.StopP2PForPause = true;

                    // Blocks the calling thread for one network-check timer period plus 200 ms
                    // after the flag is raised; with a 1000 ms period that is 1.2 seconds.
                    Thread.Sleep(BL.DB.NetworkCheckTimerPeriodMs + 200);
                    Trace.Trc("*** MSP was stopped because the device is set in Pause ***");
                }
            }
        }

        /// <summary>
        /// Two independent blocks run on resume, and their OnPauseDisableP2P conditions are
        /// opposite, so at most one of them acts per call. With the option on, a stopped MSP has
        /// its pause flag cleared, under the same alternation rule as StopMSP. With the option off
        /// and MSP running, the device re-registers and resynchronises instead.
        /// </summary>
        internal void ResumeMSP()
        {            
            if (BL.MSP != null)
            {
                if ((BL.DB.MSPStopped == true) && (OnPauseDisableP2P == true))
                {
                    if (this.lastStatusFunction == "" || this.lastStatusFunction == "StopMSP")
                    {
                     
                        this.lastStatusFunction = "ResumeMSP";

                        BL.P2PM.StopP2PForPause = false;

                        Trace.Trc("*** MSP was resumed by the device Resume ***");
                    }
                }

                // if the MSP is not stopped, proceed with a registration
                if ((BL.DB.MSPStopped == false) && (OnPauseDisableP2P == false))
                {
                    // The two sleeps block the caller for about six seconds in all before every
                    // suspension table is synchronised.
                    Thread.Sleep(4000);
                    BL.MSP.SendRegistrationMessageImmediate();

                    //give registration message time to go round the network
                    Thread.Sleep(2000);
                    BL.DB.Suspensions.SynchronizeAllTables(null, true);
                    Trace.Trc("*** Resumed by the device Resume ***");
                }
            }
        }

        /// <summary>
        /// Applies command-line switches in order, and shows a help box and returns false when any
        /// switch is unknown or any step throws. A switch name runs up to and including the first
        /// colon and is lowercased, while its value keeps its case: "/INI:C:\pos.ini" gives "/ini:"
        /// and "C:\pos.ini". An argument with no colon, or starting with one, is trimmed and
        /// lowercased whole, so "/DBG " matches "/dbg".
        /// </summary>
        private bool ParseCommandLine(string[] args)
        { 
			var valid = true;
            string invalidArgument = null;


            // Every argument is traced with its index before any is interpreted, so rejected ones
            // are still recorded.
            if (args.Length != 0)
            {
                Trace.Trc("Command line parameters");
                for (int i = 0; i < args.Length; i++)
                    Trace.Trc("{0} - '{1}'", i, args[i]);

                Trace.Trc(true, "");
            }

            try
            {
                foreach (string currArg in args)
                {
                    string switchName = currArg.ToLower().Trim();
                    string switchValue = "";
                    int pos = currArg.IndexOf(':');
                    if (pos > 0)
                    {
                        switchName = currArg.Substring(0, pos + 1).ToLower();
                        switchValue = currArg.Substring(pos + 1);
                    }

                    switch (switchName)
                    {
                        // An empty or all-space argument trims to "" and is ignored.
                        case "":
                            break;
                        case "/dbg":
                            {
                                // Full trace is enabled, trace and journal output go to a new
                                // debug window, and a second window is added to the device manager
                                // as a display.
                                Trace.Level = Trace.TraceLevel.Full;

                                UserInterface.Debug.TraceForm f = new UserInterface.Debug.TraceForm();
                                f.Show();
                                Trace.TraceOutput = f;
                                BL.JM.JournalOutput = f;

								UserInterface.Debug.DebugPeripheralsForm df = new UserInterface.Debug.DebugPeripheralsForm();
                                df.Show();
                                DM.AddDisplay(df);
                            }
                            break;
                        case "/ini:":
                            iniFileName = switchValue;
                            break;
                        case "/lang:":
                            try
                            {
                                // An ArgumentException from the DefaultLanguage setter is ignored,
                                // so the argument still counts as valid.
                                BL.DB.DefaultLanguage = switchValue;
                            }
                            catch (ArgumentException)
                            {
                            }
                            break;
                        case "/db:":
                            // Compression and encryption are off and there is no fallback. Because
                            // ParseIni applies SERVER only while ConnectionParameter is null, this
                            // overrides the INI entry when the command line is parsed first.
                            BL.DBM.ConnectionParameter = new QUAVORIX.Utilities.ConnectionParameters(string.Empty,switchValue,false,false,string.Empty);
                            // When appUpdater is already set, for instance by an earlier
                            // /disableupdate: argument, its alias follows the new database.
                            if (appUpdater != null)
                                appUpdater.AliasName = BL.DBM.DbAlias;
                            break;
                        case "/till:":
                            // "007" is normalised to "7". Non-numeric text throws and ends the
                            // loop through the outer catch, so later switches are skipped and the
                            // help box names no argument.
                            BL.DBM.TillCode = Convert.ToInt32(switchValue).ToString();
                            break;
                        case "/shop:":
                            BL.DBM.ShopCode = Convert.ToInt32(switchValue).ToString();
                            break;
                        case "/starterfilename:":
                            starterFileName = switchValue;
                            break;
                        case "/starterversion:":
                            starterVersion = switchValue;
                            break;
                        case "/disableupdate:":
                            // The value is in minutes, so "/disableupdate:5" gives 300 seconds. A
                            // zero or negative result falls back to one day, 86400 seconds. A new
                            // Updater replaces any existing one.
                            int sec = SafeConvert.ToInt32(switchValue) * 60;
                            this.appUpdater = new Updater(Path.GetDirectoryName(Assembly.GetEntryAssembly().Location), Assembly.GetEntryAssembly().GetName().Version.ToString());
                            if (sec > 0)
                            {
                                this.appUpdater.InitialPollInterval = sec;
                            }
                            else
                            {
                                this.appUpdater.InitialPollInterval = (int)TimeSpan.FromDays(1).TotalSeconds;
                            }

                            Trace.Trc("Update disabled for {0} seconds.", this.appUpdater.InitialPollInterval);
                            // The notice divides by 60 again, so it shows 5 minutes for the
                            // example above and 1440 for the one-day fallback.
                            BL.MsgInfo(Trl.T("Autoupdate have been disabled for {0} minutes.\nTo restart the autoupdate procedure earlier restart the application", (this.appUpdater.InitialPollInterval / 60)), 60);
                            break;
                        default:
                            // An unknown switch does not stop the loop; each one overwrites
                            // invalidArgument, so the help box names only the last.
                            Trace.Trc("Invalid command line parameter '{0}'", currArg);
                            invalidArgument = currArg;
                            valid = false;
                            break;
                    }
                }

            }
            catch
            {
                valid = false;
            }

        
            if (valid == false)
            {
                string s = "";

                if(invalidArgument != null)
                {
                    s = string.Format("Invalid command line parameter '{0}'\n\n", invalidArgument);
                    Trace.Trc(s);
                }

                // The usage text is appended after any invalid-argument line and shown in a plain
                // modal MessageBox, not through MessageBoxHandler.
                s += "Command line parameters:\n" +
                    "/dbg - Shows debug window & enables full trace.\n" +
                "/ini:filename - Uses the 'filename' as INI file instead of QUAVORIX.FrontEnd.ini\n" +
                "/lang:en|it|de|fr - Uses the specified language\n" +
                "/db:database - Override the 'Server' parameter in .INI file\n" +
                "/till:till_num - Override the 'Till' parameter in .INI file\n" +
                "/shop:shop_num - Override the 'Shop' parameter in .INI file\n" +
                    "/setup - Start the FrontEnd in setup mode\n";
                MessageBox.Show(
                    s,
                    "QUAVORIX FrontEnd", 
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Information,
                    MessageBoxDefaultButton.Button1);
            }
            return valid;
        }

        private void OnThreadException(object sender, ThreadExceptionEventArgs e)
        {
			// Only logs the exception; no dialog or further handling happens here.
			Trace.LogException(e.Exception);
        }

        private static void OnUnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            // The AppDomain's exception object need not be an Exception, and such objects are not
            // logged.
            var exception = e.ExceptionObject as Exception;
            const string message = "Unhandled AppDomain exception. The FrontEnd will terminate";

            if (exception != null)
                Trace.LogException(exception, message, true);
        }

        /// <summary>
        /// A plugin may take over the exception first, and no dialog appears when showDialog is
        /// false. Connection problems are recognised by exception type names in the message text,
        /// and database errors by the exception's type. Each gets a short box where Continue
        /// (result 0) ends handling, while any other result goes on to a list of the message lines.
        /// A DbException whose message names a socket exception can pass through both boxes.
        /// </summary>
        private void Trace_ShowException(Exception e, string message, bool showDialog)
        {
            if(this.BL.PM.Exception(e, message, showDialog))
            {
                return;
            }

            if (!showDialog)
            {
                return;
            }
            if (message.IndexOf("Sockets.SocketException") > 0 ||
                message.IndexOf("Remoting.RemotingException") > 0 ||
                message.IndexOf("Remoting.RemotingTimeoutException") > 0 ||
                message.IndexOf("Remoting.ServerException") > 0 ||
                message.IndexOf("Net.WebException") > 0)
            {
                object messageBoxResult = ShowMessageBoxParameters(Trl.T("Communication with server interrupted"));
                if (SafeConvert.ToInt32(messageBoxResult) == 0)
                    return;
            }

            if (e is QUAVORIX.DbHelper.DbException)
            {
                object messageBoxResult = ShowMessageBoxParameters(Trl.T("An error occured with the QUAVORIX database"));
                if (SafeConvert.ToInt32(messageBoxResult) == 0)
                    return;
            }

            // Each line of the message becomes one list item, and the list closes on click or
            // after its AutoCloseTimeout of 45.
            ChoiceListParameters pars = new ChoiceListParameters(Trl.T("Program error"), true);
            foreach (string row in message.Split('\n'))
            {
                pars.AddItem(row, null);
            }

            pars.CloseOnClick = true;
            pars.HeightPercent = 100;
            pars.AutoCloseTimeout = 45;
            ChoiceListHandler(pars);
        }

        /// <summary>
        /// Replaces the default buttons with exactly two: "Continue" at index 0 and "Show details"
        /// at index 1, which is the numbering Trace_ShowException tests. The box has an
        /// AutoCloseTimeout of 30, and the handler's result is returned unchanged.
        /// </summary>
        private object ShowMessageBoxParameters(string messageBoxTitle)
        {
            var parameters = new MessageBoxParameters(messageBoxTitle, MessageBoxParameters.Icons.Error);
            parameters.AutoCloseTimeout = 30;
            parameters.ButtonsText.Clear();
            parameters.ButtonsText.Add(Trl.T("Continue"));
            parameters.ButtonsText.Add(Trl.T("Show details"));
            return MessageBoxHandler(parameters);
        }

        /// <summary>
        /// Traces the referenced assemblies of the current 'executing' assembly.
        /// </summary>
        private void TraceDependantAssemblies()
        {
            var ea = System.Reflection.Assembly.GetEntryAssembly();
            Trace.Log("Dependant assemblies trace");
            var aNames = ea.GetReferencedAssemblies();

            foreach (var a in aNames)
            {
                // Loading each referenced assembly forces it into the AppDomain. A reference the
                // platform does not have (WPF under Mono) is traced as missing and skipped.
                Assembly assembly;
                try
                {
                    assembly = Assembly.Load(a);
                }
                catch (FileNotFoundException)
                {
                    Trace.Log(String.Format("  Assembly name: {0} not found", a.Name));
                    continue;
                }
                // The product version and the date from Util.GetAssemblyBuildDate are traced and
                // also kept in assembliesList. Only FileNotFoundException is skipped; any other
                // failure from Assembly.Load propagates out of this method.
                var fiv = FileVersionInfo.GetVersionInfo(assembly.Location);
                var assemblyTimestamp = Util.GetAssemblyBuildDate(assembly.Location);
                Trace.Log(String.Format( "  Assembly name: {0} version: {1} build date:{2}", a.Name, fiv.ProductVersion, assemblyTimestamp));
                AssemblyListEntry ale = new AssemblyListEntry(a.Name, fiv.ProductVersion, assemblyTimestamp);
                this.assembliesList.Add(ale);
            }
        }
	}
}
