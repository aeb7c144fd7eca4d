/*
 * Coordinator builds and wires the front end: its constructor creates the BLogic and DevManager
 * instances and subscribes its handlers to their events, CheckTerminalMode reads the
 * TERMINALSERVER ini section and may switch on terminal mode, and CreateForms then builds either
 * remote forms or local Windows Forms depending on that flag. Because terminalMode is only set in
 * CheckTerminalMode, it must run before CreateForms for the remote forms to be created. The forms
 * CreateForms builds are added to infoReceivers, and UpdateInfoReceivers and InfoReceiversEvent
 * use that list to push panel information to them. InvokeRequired, Invoke and AsyncInvoke send
 * cross-thread calls to TerminalManager in terminal mode and to the logo form otherwise, and the
 * battery and radio handlers rely on them to reach the UI thread.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.IO;
using QUAVORIX.FrontEnd.SharedClasses;
using QUAVORIX.Core.DataClasses;
using QUAVORIX.FrontEnd.BusinessLogic;
using QUAVORIX.FrontEnd.Devices;
using QUAVORIX.FrontEnd.UserInterface;
using QUAVORIX.FrontEnd.UserInterface.Interfaces;
using QUAVORIX.FrontEnd.Terminal;
using QUAVORIX.Translation;
using QUAVORIX.Utilities;
using QUAVORIX.Debug;
using QUAVORIX.FrontEnd.Devices.Interfaces;
using QUAVORIX.FrontEnd.Devices.SharedInterfaces;
using QUAVORIX.FrontEnd.TerminalServer;
using QUAVORIX.Update.Components;

namespace QUAVORIX.FrontEnd
{
	public partial class Coordinator : IMessageFilter
	{
        private const bool isZMenu = false;

        public WorkingModes workingMode;
        private IPopupLayerForm iPopupLayerForm;
        private LogoForm _logoForm;
        private ILogoForm logoForm;
        private ISaleForm salesForm;
        /// <summary>
        /// CreateForms fills this list with the touch and popup forms, local or remote, and every
        /// info panel update and event is sent to each entry in that order.
        /// </summary>
        private readonly List<IInformationReceiver> infoReceivers;
        private readonly List<IPosListBox> additionalListBoxes = new List<IPosListBox>();
        private TouchKeyboardForm touchForm;
        private PopupLayerForm popupForm;
        private FastLoginForm fastLoginForm;
        private string terminalAddress;
        private int terminalPort;
        /// <summary>
        /// The 240 by 320 defaults match the fallbacks CheckTerminalMode uses when the ini section
        /// has no Width or Height.
        /// </summary>
        private int terminalWidth = 240;
        private int terminalHeight = 320;
        private int virtualKeysPopupCode;
        private DbEnhancedKey[] virtualKeys;
        private bool traceTerminalBitmaps;
        private string terminalImageFormatExtension;
        private int terminalPingInterval;
        private bool terminalMode;
        private RemoteLogoForm terminalLogoForm;
        private RemoteTouchKeyboardForm terminalTouchForm;
        private RemotePopupLayerForm terminalPopupForm;
        private ScreenGrabber screenGrabber;
        private int screenGrabberInterval;
        private bool messagingInitialized;
        private string iniFileName;
        private bool loadFromIniCompleted;
        private string starterFileName;
        private string starterVersion;
        private bool standardFormsEnabled = true;
        private readonly BLogic BL;
        private readonly DevManager DM;
        private int presenceControlTemplateID;
        private bool configurationLogged;
        private bool OnPauseDisableP2P;
        private string terminalVersionLogged;
        private int lastRadioLevel;
        private int lastBatteryLevel;
        private bool scaleDllTested;
        private System.Threading.Timer distributionSetDownloadTimer;
        private bool? lastOnlineState;
        private bool? lastP2POnlineState;
        private bool tableFormAvailable;
        private System.Threading.Timer retryBackgroundAuthorization;
        private readonly List<DistributionDownload> DistributionsNeeded = new List<DistributionDownload>();
        private bool downloadingDistributionSets;
        internal string lastStatusFunction = "";
        private readonly List<AssemblyListEntry> assembliesList = new List<AssemblyListEntry>();
        private XmlConfigurationLog configurationLogger;
        private bool allowSystemKeys;
        /// <summary>
        /// Marked volatile so a value written on one thread is seen by reads on another thread
        /// without being cached.
        /// </summary>
        private volatile bool discardKeyMouseEvents;
        private System.Timers.Timer checkTimer;
        private DateTime lastProcessCheck;
        private Updater appUpdater;
        private string updateServerUrl;
        private string lastDownloadedVersion;
        private string frameworkToInstallFileName;
        private bool showingTablesScreen;
        private ISplitForm splitForm;
        private RemoteSplitterForm remoteSplitForm;
        private IMultiSplitForm multiSplitForm;
        private MultiSplitMenuForm multiSplitMenuForm;
        private long lastBeepTimestamp;

        /// <summary>
        /// DisableProcessWindowsGhosting is the Win32 call that stops Windows from replacing a
        /// window that stops responding with a ghost copy.
        /// </summary>
        [DllImport("user32.dll", EntryPoint = "DisableProcessWindowsGhosting")]
        private static extern void DisableProcessWindowsGhosting();

		#region terminal

        /// <summary>
        /// CreateForms subscribes this to TerminalManager.MouseClicked, so a click on the remote
        /// terminal counts as activity and restarts the inactivity countdown.
        /// </summary>
        void terminalServer_MouseClicked()
        {
            ResetInactivity();
        }

        /// <summary>
        /// Exceptions reported by TerminalManager are stored as SoftwareException activity log
        /// rows, with the procedure name in Notes2; nothing is logged while no till is loaded.
        /// </summary>
        void terminalServer_Exception(Exception e, string procedureName)
        {
            if (BL.DB.Till == null)
                return;
            DbActivityLog al = new DbActivityLog(BL.DB.Till.ID);
            al.ActivityType = DbActivityLog.ActivityTypes.SoftwareException;
            string logMessge = e.GetType().Name + " - " + e.Message;
            // The stored note is cut to 1000 characters, so a 1500 character type-and-message
            // string keeps only its first 1000 characters.
            al.Notes1 = logMessge.Length > 1000 ? logMessge.Substring(0, 1000) : logMessge;
            al.Notes2 = procedureName;
            BL.DB.InsertActivityLog(null, al);
        }

        /// <summary>
        /// Terminal mode is switched on only when the TERMINALSERVER section exists and both a
        /// non-zero port and a non-empty address are found; otherwise terminalMode stays false and
        /// CreateForms builds the local forms.
        /// </summary>
        void CheckTerminalMode()
        {
            IniValue iv = IniValue.GetParameter(iniFileName, "TERMINALSERVER");
            if (iv != null)
            {
                terminalAddress = iv.ValueOf("Address");
                // Convert.ToInt32 throws a FormatException if an ini value is not a number, and
                // the same applies to Width, Height, KeysPopup and PingInterval.
                terminalPort = Convert.ToInt32(iv.ValueOf("Port", "0"));
                terminalWidth = Convert.ToInt32(iv.ValueOf("Width", "240"));
                terminalHeight = Convert.ToInt32(iv.ValueOf("Height", "320"));
                virtualKeysPopupCode = Convert.ToInt32(iv.ValueOf("KeysPopup", "0"));
                // Comparing the upper-cased value lets "yes", "Yes" and "YES" all turn bitmap
                // tracing on; anything else, including a missing key, leaves it off.
                traceTerminalBitmaps = iv.ValueOf("TraceBitmaps", "").ToUpper() == "YES";
                terminalImageFormatExtension = iv.ValueOf("ImageFormat", "png");
                terminalPingInterval = Convert.ToInt32(iv.ValueOf("PingInterval", "30"));

                // The application area is resized as soon as the section is found, before the port
                // and address checks below, so it takes these sizes even when terminal mode is not
                // switched on.
                UserInterfaceHelper.ApplicationArea.Width = terminalWidth;
                UserInterfaceHelper.ApplicationArea.Height = terminalHeight;

                if (string.IsNullOrEmpty(terminalAddress))
                {
                    // look for it in the peer-to-peer section
                    iv = IniValue.GetParameter(iniFileName, "PEER2PEER");
                    if (iv != null)
                        terminalAddress = iv.ValueOf("Address");
                }

                // A port of 0 is what Convert gives for a missing Port key, so it is treated as
                // not configured; returning here leaves terminalMode false.
                if (terminalPort == 0)
                {
                    MessageBox.Show("TerminalServer port not specified!", "QUAVORIX FrontEnd", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }

                if (string.IsNullOrEmpty(terminalAddress))
                {
                    MessageBox.Show("TerminalServer address not specified!", "QUAVORIX FrontEnd", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }
                // Both flags are set together, and only after the address and port have passed the
                // checks above.
                terminalMode = true;
                BL.IsInTerminalMode = true;

                QUAVORIX.Debug.Trace.Trc("TerminalServer: Address {0}:{1}, Width = {2} Height = {3}, VirtualKeysPopupCode = {4}, TraceTerminalBitmaps = {5}, terminalImageFormatExtension = {6}, terminalPingInterval = {7}"
                , terminalAddress
                , terminalPort
                , terminalWidth
                , terminalHeight
                , virtualKeysPopupCode
                , traceTerminalBitmaps
                , terminalImageFormatExtension
                , terminalPingInterval
                );
            }
        }

		#endregion

        /// <summary>
        /// Root of the data folder in the filesystem
        /// This data path is relative to StartupDirectory.
        /// </summary>
        string DataRoot
        {
            // The path is found by going up two folders from the startup folder and adding a
            // trailing separator, so C:\App\bin\Debug becomes C:\App\bin, then C:\App, and the
            // result is C:\App\.
            get
            {
                string s = ApplicationEx.StartupDirectory;
                // Start out in the bin folder. Then begin leaving folders
                s = Path.GetDirectoryName(s);//// Leave Debug - going up in levels
                s = Path.GetDirectoryName(s); // Leave bin - going up in levels
                if (!s.EndsWith(Path.DirectorySeparatorChar.ToString()))
                    s += Path.DirectorySeparatorChar;
                return s;
            }
        }

        /// <summary>
        /// This method handles the situation when a selected item is properly displayed
        /// The process is looking for the selected article in the list of current transactions then update the appropriate panels
        /// </summary>
        /// <param name="itm">The transaction item to review if in fact is selected</param>
        /// <param name="selected">If tested for selection then "selected" will be true</param>
        private void UpdateSelectedItemInfoPanels(TransItem itm, bool selected)
        {
            // No need to update panels if there aren't any selected items to display
            if (!selected ||  itm == null || !itm.Selected)
            {
                // If information in panels is to be display but there is no transItem then
                // reset the info panel to be blank
                InterfaceInformation infoReset = new InterfaceInformation(InformationIdentifiers.TransactionArticleSelected);
                // Sending an empty TransactionArticleSelected packet clears whatever article
                // details the receivers are showing.
                UpdateInfoReceivers(infoReset);
                return;
            }

            // identify the actual TransItem by working up the line
            while (itm.ItemType != TransItem.ItemTypes.TransArticle)
            {
                // The walk stops below the Transaction level or at an item with no owner, so itm
                // can still be something other than an article; the check after the loop handles
                // that case.
                if (itm.Owner == null || itm.Owner.ItemType == TransItem.ItemTypes.Transaction)
                {
                    break;
                }
                itm = itm.Owner;
            }

            // This second reset covers items whose owner chain holds no selected article, such as
            // a selected line that sits directly under the transaction.
            if (itm == null || itm.ItemType != TransItem.ItemTypes.TransArticle || !itm.Selected)
            {
                // If information in panels is to be display but there is no transItem then
                // reset the info panel to be blank
                InterfaceInformation infoReset = new InterfaceInformation(InformationIdentifiers.TransactionArticleSelected);
                UpdateInfoReceivers(infoReset);
                return; // if there is no transArticle to display then leave quickly
            }

            // this is to verify if this is a sub component
            if (itm.Owner != null && itm.Owner.Selected)
                return;


            TransArticle transArticle = itm as TransArticle;

            // we have a proper article selected then update the panels, build the info packet
            InterfaceInformation info = new InterfaceInformation(InformationIdentifiers.TransactionArticleSelected);
            info.AddInformation("description", transArticle.GetDescription(BL));
            if (!string.IsNullOrEmpty(transArticle.Data.PrintoutNotes))
                info.AddInformation("printout-notes", transArticle.Data.PrintoutNotes);
            // A negative VAT percentage is shown as "---" rather than as a number; zero and above
            // are formatted with Trl.LocalFormat.
            if (transArticle.GetVatPercent(BL) < 0)
            {
                info.AddInformation("vat-percent", "---");
            }
            else
            {
                info.AddInformation("vat-percent", transArticle.GetVatPercent(BL), Trl.LocalFormat);
            }
            if (!string.IsNullOrEmpty(transArticle.ShortDescription))
                info.AddInformation("short-description", transArticle.ShortDescription);

            // The image is added only when the lookup returns a non-empty byte array, so receivers
            // see no "image" entry for articles without a picture.
            byte[] image = BL.DB.GetArticleImageByArticleID(transArticle.Data.ID);
            if (image != null && image.Length != 0)
                info.AddByteArrayInformation("image", image);

            foreach (DbCustomAttribute customAttribute in transArticle.Data.CustomAttributes)
            {
                // Each custom attribute is keyed as category ID and name joined by a colon, so
                // category 3 with name Color is sent under the key "3:Color".
                info.AddInformation(string.Format("{0}:{1}", customAttribute.CategoryID, customAttribute.Name), customAttribute.Value);
            }

            UpdateInfoReceivers(info);

        }

        /// <summary>
        /// Passes the information to every registered information receiver
        /// </summary>
        /// <param name="info">The info object is to be passed along contains all the information that is needed for
        /// any sales screen to update itself</param>
        private void UpdateInfoReceivers(InterfaceInformation info)
        {
            if (infoReceivers != null)
            {
                // When BL.PM.UpdateInfoReceivers returns true, the local receivers are skipped
                // entirely for this packet.
                if (BL.PM.UpdateInfoReceivers(info))
                    return;

                foreach (IInformationReceiver inforeciever in infoReceivers)
                    inforeciever.UpdateInformation(info);
            }
        }

        /// <summary>
        /// Once the interface is informed a particular event has occured - no event info is provided
        /// The Event Ids are hard coded - but each info interface can handle what it will do in case of an event
        /// </summary>
        /// <param name="eventIdentifier">The event type is identified by a number</param>
        private void InfoReceiversEvent(InformationEvents eventIdentifier, object param, byte[] imageOverride)
        {
            if (infoReceivers != null)
            {
                foreach (IInformationReceiver inforeciever in infoReceivers)
                    inforeciever.InformationEvent(eventIdentifier, param, imageOverride);
            }
        }

        /// <summary>
        /// This overload passes a null image override to every receiver.
        /// </summary>
        private void InfoReceiversEvent(InformationEvents eventIdentifier, object param)
        {
            if (infoReceivers != null)
            {
                foreach (IInformationReceiver inforeciever in infoReceivers)
                    inforeciever.InformationEvent(eventIdentifier, param, null);
            }
        }

        /// <summary>
        /// Within the Screen Configurator the cache will need to be reset
        /// </summary>
        private void ResetInfoReceiversCache()
        {
            if (infoReceivers != null)
            {
                foreach (IInformationReceiver inforeciever in infoReceivers)
                    inforeciever.ResetInformationCache();
            }
        }

        /// <summary>
        /// infoReceivers is created first, so the list exists before any handler that reads it can
        /// run; the receivers themselves are only added later in CreateForms.
        /// </summary>
        public Coordinator()
        {
            infoReceivers = new List<IInformationReceiver>();

            BL = new BLogic();
            // The alpha keypad factory is set before any handler is attached, so anything BL
            // raises afterwards can already use it.
            BL.AlphaKeypadFactory = new AlphaKeypadDefaultFactory();
            BL.MessageBox += MessageBoxHandler;
            BL.WarningForm += WarningFormHandler;
            BL.NumericKeypadCallback += NumericKeypadHandler;
            BL.AlphaKeypadCallback += AlphaKeypadHandler;
            BL.CustInputCallback += CustomerInputHandler;
            BL.CustFiscInfoCallback += CustomerFiscalInfoInputHandler;
            BL.Display.DisplayCallback += DisplayHandler;
            BL.Display.BeepCallback += BeepHandler;
            BL.UserDisplay.DisplayCallback += UserDisplayHandler;
            BL.UserDisplay.BeepCallback += BeepHandler;
            BL.Event += BLogicEvent;
            BL.ChoiceList += ChoiceListHandler;
            BL.ChoiceListWithObjectResult += ChoiceListWithObjectResultHandler;
            BL.ShowJournal += ShowJournalHandler;
            BL.ConfirmPreparation += ConfirmPreparationHandler;
            BL.ChoiceGrid += ChoiceGridHandler;
            BL.PauseForm += PauseFormHandler;
            BL.PresenceOperationForm += PresenceOperationHandler;
            BL.SelectTableFromScreen += SelectTableFromScreen;
            BL.SelectTransactionsTableFromScreen += SelectTransactionsTableFromScreen;
            BL.OpenSplitForm += SplitFormHandler;
            BL.OpenSplitMealForm += SplitMealFormHandler;
            BL.OpenChooseCorrectTableItemsForm += ChooseCorrectTableItemsFormHandler;
            BL.OpenMultiSplitForm += MultiSplitFormHandler;
            BL.OpenMultiSplitMenuForm += MultiSplitMenuHandler;
            BL.ShowTransaction += ShowTransactionForm;

            DM = new DevManager();
            DM.WaiterKeyEvent += WaiterKeyChangedEvent;
            DM.BarcodeReaderEvent += BarcodeReadEvent;
            DM.ScaleEvent += WeightReadEvent;
            DM.CardEvent += CardReadEvent;
            DM.PrintEvent += DM_PrintEvent;
            DM.BackgroundCreditCardAuthorizationEvent += BackgroundCreditCardAuthorizationEvent;
            DM.NoteEvent += NoteReadEvent;
            DM.DrinkDispenserDebitEvent += DrinkDispenserDebitEvent;
            // The lambda reads BL.CurrentTransaction each time the event fires, so the command
            // always runs against the transaction that is current at that moment.
            DM.PayAtTableEvent += (command, terminalID, operatorCode, parameters) => BL.PTM.ExecuteCommand(BL.CurrentTransaction, command, terminalID, operatorCode, parameters);
            // The message box, warning, keypad and choice handlers are the same methods subscribed
            // to BL above, so dialogs from both sources go through one code path.
            DM.MessageBox += MessageBoxHandler;
            DM.WarningForm += WarningFormHandler;
            DM.WarningFormCurrMessage += WarningFormCurrTextHandler;
            DM.Journal += JournalHandler;
            DM.ActionEvent += DevManagerActionEvent;
            DM.NumericKeypad += NumericKeypadHandler;
            DM.AlphaKeypad += AlphaKeypadHandler;
            DM.ChoiceList += ChoiceListHandler;
            DM.ChoiceGrid += ChoiceGridHandler;
            DM.CreateWaitForAuthorizationForm += CreateWaitForAuthorizationForm;
            DM.QueryLocalDBCallback += DMQueriesLocalDB;
            DM.OnBatteryLevelChange += DM_OnBatteryLevelChange;
            DM.OnWifiLevelChange += DM_OnWifiLevelChange;
            DM.PrinterUnavailable += DM_PrinterUnavailable;
        }

        /// <summary>
        /// The printer-unavailable entry is written only when a database with a till is loaded; the
        /// operator ID is null when nobody is logged in.
        /// </summary>
        private void DM_PrinterUnavailable(object sender, EventArgs e)
        {
            if (BL.DB != null && BL.DB.Till != null)
            {
                int? operatorId = BL.CurrentOperator == null ? null : BL.CurrentOperator.ID;
                BL.AuditLogManager.Log(null, null, null, LogActivityType.FrontEnd, LogActivity.PrinterUnavailable,
                    string.Empty, operatorId, BL.GetProductVersion());
            }
        }

        private void DM_OnWifiLevelChange(int level)
        {
            // Calls from a background thread are sent to the UI thread with Invoke and then
            // return, so the level check below always runs on the UI thread.
            if (InvokeRequired)
            {
                Invoke(new Action<int>(DM_OnWifiLevelChange), new object[] { level });
                return;
            }
            // Receivers are updated only when the level changes, so repeated reports of the same
            // value send nothing.
            if (level != lastRadioLevel)
            {
                lastRadioLevel = level;
                UpdateHandheldLevels();
            }
        }

        private void DM_OnBatteryLevelChange(int level, int batteryLevelLimit)
        {
            if (InvokeRequired)
            {
                Invoke(new Action<int, int>(DM_OnBatteryLevelChange), new object[] { level, batteryLevelLimit });
                return;
            }
            if (level != lastBatteryLevel)
            {
                lastBatteryLevel = level;
                UpdateHandheldLevels();
            }
        }

        /// <summary>
        /// Each packet carries both the last battery and the last radio level, so a battery report
        /// of 80 also resends the radio value, which is 0 until a first radio report arrives.
        /// </summary>
        private void UpdateHandheldLevels()
        {
            InterfaceInformation info = new InterfaceInformation(InformationIdentifiers.HandheldLevels);
            info.AddInformation("handheld-levels-battery", Trl.T("Battery {0}%", lastBatteryLevel));
            info.AddInformation("handheld-levels-radio", Trl.T("Radio {0}%", lastRadioLevel));
            UpdateInfoReceivers(info);
        }

        /// <summary>
        /// The job and printer settings are wrapped in a print-print-job XML element and sent
        /// synchronously to the given address with a timeout value of 10000; the method returns
        /// true with an empty answer only when the send works and the reply does not report
        /// failure.
        /// </summary>
        private bool DM_PrintEvent(string job, string printerIni, string address, out string answer)
        {
            XmlStringWriter writer = new XmlStringWriter();
            writer.WriteStartElement("print-print-job");
            writer.WriteElement("print-job", job);
            writer.WriteElement("printer-ini", printerIni);
            writer.WriteEndElement();

            string response = "";
            if (BL.MSP.SendCustomSynchronousMessage(writer.ToString(), address, 10000, out response))
            {
                XmlDocument doc = new XmlDocument();
                // Setting XmlResolver to null stops the parser from resolving external resources
                // named in the reply.
                doc.XmlResolver = null;
                doc.LoadXml(response);
                XmlNode root = doc.DocumentElement;
                // Convert.ToBoolean accepts "true" or "false" in any case; other text in the
                // success node throws a FormatException.
                if (!Convert.ToBoolean(root.SelectSingleNode("success").InnerText))
                {
                    answer = root.SelectSingleNode("message").InnerText;
                    return false;
                }
            }
            else
            {
                // A failed send gives a translated error text as the answer and a false result.
                answer = Trl.T("Unable to send the job to the printer");
                return false;
            }
            answer = "";
            return true;
        }

        /// <summary>
        /// In terminal mode the remote forms are created and the method returns early, so the local
        /// touch, popup and fast login forms and _logoForm stay null; handlers are attached before
        /// each form is shown or registered.
        /// </summary>
        private void CreateForms()
        {
            if (terminalMode)
            {
                // TerminalManager is set up with the values read by CheckTerminalMode before any
                // of its events are subscribed or any remote form is created.
                TerminalManager.SetupTerminalManager(terminalWidth, terminalHeight, terminalAddress, terminalPort, traceTerminalBitmaps, terminalImageFormatExtension, terminalPingInterval);
                TerminalManager.MouseClicked += terminalServer_MouseClicked;
                TerminalManager.BatteryLevel += DM_OnBatteryLevelChange;
                TerminalManager.RadioLevel += DM_OnWifiLevelChange;
                TerminalManager.Exception += terminalServer_Exception;
                TerminalManager.BarcodeRead += BarcodeReadEvent;
                TerminalManager.CardRead += CardReadEvent;
                TerminalManager.KeyPressed += ManageKeyEvent;

                terminalLogoForm = new RemoteLogoForm();
                terminalLogoForm.Event += LogoEvent;
                terminalLogoForm.Show();
                logoForm = terminalLogoForm;

                terminalTouchForm = new RemoteTouchKeyboardForm();
                terminalTouchForm.Event += TouchKeyboardEvent;
                terminalTouchForm.AfterKeyPaint += AfterKeyPaintEvent;
                terminalTouchForm.InfoPanelInitialized += InfoPanelInitializedEvent;
                DM.AddUserDisplay(terminalTouchForm);
                salesForm = terminalTouchForm;
                infoReceivers.Add(terminalTouchForm);

                terminalPopupForm = new RemotePopupLayerForm();
                terminalPopupForm.Event += PopupLayerEvent;
                terminalPopupForm.AfterKeyPaint += AfterKeyPaintEvent;
                terminalPopupForm.InfoPanelInitialized += InfoPanelInitializedEvent;
                infoReceivers.Add(terminalPopupForm);
                iPopupLayerForm = terminalPopupForm;
                return;
            }

            _logoForm = LogoForm.CreateForm();
            _logoForm.Event += LogoEvent;
            logoForm = _logoForm;
            logoForm.Show();
            // Training is turned off and Refresh is called right after Show, so the logo form is
            // repainted in its non-training state before the rest of the setup continues.
            logoForm.Training = false;
            _logoForm.Refresh();

            touchForm = new TouchKeyboardForm();
            // Connect-and-send mode is on whenever a RAS dial string is configured, including an
            // empty one, because only null switches it off.
            touchForm.ConnectAndSendMode = BL.DBM.RasDialString != null;
            touchForm.Event += TouchKeyboardEvent;
            touchForm.AfterKeyPaint += AfterKeyPaintEvent;
            touchForm.AfterControlCreated += AfterControlCreated;
            touchForm.OnDistributionSetNeeded += InfoPanelDistributionSetNeeded;
            touchForm.InfoPanelInitialized += InfoPanelInitializedEvent;
            DM.AddUserDisplay(touchForm);
            salesForm = touchForm;
            infoReceivers.Add(touchForm);

            popupForm = new PopupLayerForm();
            popupForm.Event += PopupLayerEvent;
            popupForm.AfterKeyPaint += AfterKeyPaintEvent;
            popupForm.AfterControlCreated += AfterControlCreated;
            popupForm.OnDistributionSetNeeded += InfoPanelDistributionSetNeeded;
            popupForm.InfoPanelInitialized += InfoPanelInitializedEvent;
            iPopupLayerForm = popupForm;
            // As an owned Windows Form, the popup layer stays above the touch form and is
            // minimized and closed along with it.
            popupForm.Owner = touchForm;
            infoReceivers.Add(popupForm);

            fastLoginForm = new FastLoginForm();
            fastLoginForm.Event += FastLoginFormEvent;
            // The fast login form is owned by the logo form's OwnerForm and, unlike the other two,
            // is not registered as an info receiver.
            fastLoginForm.Owner = _logoForm.OwnerForm;
        }

        /// <summary>
        /// Before CreateForms has made _logoForm in local mode this returns false, so handlers
        /// called that early run directly on the calling thread.
        /// </summary>
        private bool InvokeRequired
        {
            get
            {
                if (terminalMode)
                    return TerminalManager.InvokeRequired;
                return _logoForm != null && _logoForm.InvokeRequired;
            }
        }

        /// <summary>
        /// This call waits for the delegate to finish and returns its result; in local mode it
        /// depends on _logoForm having been created by CreateForms.
        /// </summary>
        private object Invoke(Delegate method, object[] args)
        {
            if (terminalMode)
                return TerminalManager.Invoke(method, args);
            return _logoForm.Invoke(method, args);
        }

        /// <summary>
        /// Unlike Invoke, the call is queued with BeginInvoke or TerminalManager.AsyncInvoke, and
        /// the method returns without waiting for it to run.
        /// </summary>
        private void AsyncInvoke(Delegate method, object[] args)
        {
            if (terminalMode)
            {
                TerminalManager.AsyncInvoke(method, args);
                return;
            }
            _logoForm.BeginInvoke(method, args);
        }
	}
}
