/*
 * Registers a till's peripherals and gives the rest of the program one place to drive them. Each
 * Add overload that takes an IniValue reads the section's Type setting. It either builds a
 * built-in driver chosen by the upper-cased name or loads a plugin assembly through
 * InitializeDevicePlugin. It then stores the device in a per-role list or a single slot and
 * records a log entry on success. Callers then work through aggregate methods for displays,
 * drawers, cards, notes, EFT terminals and drink dispensers, which route by list position, while
 * device events are forwarded to the manager's own events. User interaction and local database
 * access go through callback fields the host must set, and two thread-pool timers poll battery and
 * wifi levels until Dispose stops them.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Data;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using QUAVORIX.Compression;
using QUAVORIX.Core.Configuration.Options;
using QUAVORIX.Core.DataClasses;
using QUAVORIX.Core.Debug;
using QUAVORIX.FrontEnd.DeviceManager;
using QUAVORIX.FrontEnd.Devices.Barcodes;
using QUAVORIX.FrontEnd.Devices.CardReaders;
using QUAVORIX.FrontEnd.Devices.CoinDispensers;
using QUAVORIX.FrontEnd.Devices.CreditCards;
using QUAVORIX.FrontEnd.Devices.CustomerDisplays;
using QUAVORIX.FrontEnd.Devices.DrinkDispensers;
using QUAVORIX.FrontEnd.Devices.Drawers;
using QUAVORIX.FrontEnd.Devices.FiscalPrinters;
using QUAVORIX.FrontEnd.Devices.Interfaces;
using QUAVORIX.FrontEnd.Devices.NativeWifi;
using QUAVORIX.FrontEnd.Devices.NoteAcceptors;
using QUAVORIX.FrontEnd.Devices.Pagers;
using QUAVORIX.FrontEnd.Devices.Printers;
using QUAVORIX.FrontEnd.Devices.Scales;
using QUAVORIX.FrontEnd.Devices.WaiterKeys;
using QUAVORIX.FrontEnd.Devices.SharedInterfaces;
using QUAVORIX.FrontEnd.SharedClasses;
using QUAVORIX.FrontEnd.UserInterface.Interfaces;
using QUAVORIX.GraphicsHelper;
using QUAVORIX.SharedData;
using QUAVORIX.Translation;
using QUAVORIX.Utilities;
using QUAVORIX.Utilities.Win;
using Timer = System.Threading.Timer;

namespace QUAVORIX.FrontEnd.Devices
{
    /// <summary>
    /// Device manager class
    /// </summary>
    public class DevManager : IDisposable
    {
        /// <summary>
        /// One configured peripheral as written to the configuration log: role, upper-cased type
        /// and raw settings.
        /// </summary>
        private class PeripheralLogEntry
        {
            /// <summary>
            /// Role label chosen by each Add overload, such as READER or DISPLAY. GetPeripheralsLog
            /// writes it right after the fixed section name.
            /// </summary>
            public readonly string Type;
            /// <summary>
            /// Upper-cased Type setting as read before any redirect. For the fiscal and EFT names
            /// that are rewritten to a plugin, this keeps the configured name, because the entry is
            /// built before the rewrite.
            /// </summary>
            public readonly string Name;
            /// <summary>
            /// Text of the whole section, taken before any plugin constructor or redirect edits the
            /// settings. The DeviceName value added by a redirect therefore does not appear here.
            /// </summary>
            public readonly string AdditionalInfo;
            public PeripheralLogEntry(string type, string name, string additionalInfo)
            {
                Type = type;
                Name = name;
                AdditionalInfo = additionalInfo;
            }
        }

        /// <summary>
        /// Host-supplied dispatcher. The request chooses the action and the parameter carries its
        /// data, such as the StringCollection for the two print requests. The result is untyped, so
        /// each caller converts it itself.
        /// </summary>
        public delegate object ActionCallback(ActionRequests request, object parameter);

        /// <summary>
        /// Values are explicit, so reordering the members does not change the numbers a handler
        /// receives. Only QueueJobName, SystemCurrency, PrintOnPrinter and PrintOnJournal are sent
        /// from this class.
        /// </summary>
        public enum ActionRequests
        {
            QueueJobName = 0,
            SystemCurrency = 1,
            PrintOnPrinter = 2,
            PrintOnJournal = 3,
            PrintBill = 4,
            SendToTerminal = 5,
            SendToTerminalSync = 6,
        }

        /// <summary>
        /// Runs a SQL text against the host's local database and returns the table. GetBitmap
        /// reaches it through QueryLocalDBCallback and reads only the first row.
        /// </summary>
        public delegate DataTable QueryLocalDB(string sql);

        /// <summary>
        /// Shop, till and VAT data stay null until SetDataProperties runs. SendDrinkDispenserCredit
        /// and OperatorLogin read TillData, and the first of them dereferences it without a check.
        /// </summary>
        public DbTill TillData;
        public DbShop ShopData;
        public DbVat[] Vats;

        /// <summary>
        /// Callbacks supplied by the host. MessageBox, WarningForm, WarningFormCurrMessage,
        /// NumericKeypad, CreateWaitForAuthorizationForm and ActionEvent are invoked in this class
        /// without null checks, so any of them used before being set throws NullReferenceException.
        /// </summary>
        public JournalCallback Journal;
        public MessageBoxCallback MessageBox;
        public WarningFormCallback WarningForm;
        public WarningFormCurrMessageCallback WarningFormCurrMessage;
        public KeypadCallback NumericKeypad;
        public KeypadCallback AlphaKeypad;
        public ChoiceListCallback ChoiceList;
        public ChoiceGridCallback ChoiceGrid;
        public CreateWaitForAuthorizationFormCallback CreateWaitForAuthorizationForm;
        public ActionCallback ActionEvent;

        /// <summary>
        /// Filled by AddPeripheralLogEntry after each successful configuration-driven Add and read
        /// by GetPeripheralsLog. Nothing in this class removes entries, so RemoveScale or
        /// RemoveEFTTerminals leave their devices listed.
        /// </summary>
        readonly List<PeripheralLogEntry> peripheralsLog;

        /// <summary>
        /// Every list keeps insertion order. For card readers, note acceptors and EFT terminals,
        /// the position is also the Index given to the device, which later handles in CardInfo,
        /// NoteInfo and CreditCardAuthorization are checked against.
        /// </summary>
        readonly List<ICardReader> cardReaders;
        readonly List<INoteAcceptor> noteAcceptors;
        readonly List<IDisplay> displays;
        /// <summary>
        /// Subset of displays. Each entry here was also added to displays by AddUserDisplay, which
        /// is why NumDisplays subtracts this count.
        /// </summary>
        readonly List<IDisplay> userDisplays;
        readonly List<IDrawer> drawers;
        /// <summary>
        /// Internal, so other classes in this assembly can reach the terminals directly. The EFT
        /// methods below index it by TerminalIndex.
        /// </summary>
        internal readonly List<ICreditCard> creditCards;
        readonly List<IDrinkDispenser> drinkDispensers;
        readonly List<IPayAtTable> payAtTable;
        readonly List<IBarcodeReader> barcodeReaders;
        /// <summary>
        /// Single-slot devices. Each Add replaces the previous reference without closing it.
        /// Dispose closes what is set at the end, except SlipPrinter and JournalPrinter.
        /// </summary>
        public IPrinter Printer;
        public ISlipPrinter SlipPrinter;
        public IFiscalPrinter FiscalPrinter;
        /// <summary>
        /// Set only by AddSwedishFiscalUnit. Unlike fiscal printer plugins, the same object is not
        /// offered to any other role.
        /// </summary>
        public ISwedishFiscalUnit SwedishFiscalUnit;
        public ITicketPrinter TicketPrinter;
        public IPagerDevice PagerDevice;
        /// <summary>
        /// Created in the constructor with a reference to this manager, while the other printer
        /// slots start null.
        /// </summary>
        public JournalPrinter JournalPrinter;

        /// <summary>
        /// Single scale slot. ProcessTareBarcode and the Scale property read it, and RemoveScale is
        /// the only path here that closes and clears it.
        /// </summary>
        IScale scale;
        /// <summary>
        /// Tare barcode layout written by SetScaleTareBarcode. Positions are 1-based, and a length
        /// of 0 leaves barcode tare off.
        /// </summary>
        int scaleBarcodeLength = 0;
        int scaleBarcodeIdPosition = 0;
        string scaleBarcodeIdPattern = "";
        int scaleBarcodeTareStart = 0;
        int scaleBarcodeTareLength = 0;

        /// <summary>
        /// Single coin dispenser, null when none is configured. GiveCashChange then reports success
        /// without dispensing.
        /// </summary>
        ICoinDispenser coinDispenser;
        /// <summary>
        /// Postponed waiter-key events, appended by PosponeWaiterKeyEvent and replayed oldest first
        /// by DequeueWaiterKeyEvent. The list object itself serves as the lock.
        /// </summary>
        readonly List<WaiterKeyInfo> waiterKeyPosponedEvents = new List<WaiterKeyInfo>();
        IWaiterKeyReader waiterKey;

        /// <summary>
        /// When true, OpenDrawer traces and skips the physical open. No other method in this class
        /// reads it.
        /// </summary>
        bool trainingMode = false;
        /// <summary>
        /// A non-null value sends PrintJob down the remote route through PrintEvent instead of
        /// building a local printer.
        /// </summary>
        public string PrinterServerAddress;

        /// <summary>
        /// Milliseconds to wait after opening a drawer before its status is read.
        /// </summary>
        public int DrawerEnquiryWaitTime = 300;

        /// <summary>
        /// Written by OpenDrawer. It starts as DateTime.MinValue, so an IsDrawerOpen call before
        /// any open computes a negative wait and does not sleep.
        /// </summary>
        DateTime drawerOpenTimestamp;

        /// <summary>
        /// Battery poll timer, disposed at the start of Dispose. Its callback runs on a thread-pool
        /// thread.
        /// </summary>
        readonly Timer batteryLevelsTimer;
        int lastBatteryLevel = -1;

        readonly Timer radioLevelsTimer;
        /// <summary>
        /// Updated only inside the lock that CheckRadioLevel takes, so two ticks never compare
        /// against it at once.
        /// </summary>
        int lastWifiLevel = -1;
        /// <summary>
        /// Guard object for Monitor.TryEnter in CheckRadioLevel. It is not used to protect anything
        /// else.
        /// </summary>
        object checkRadioLevelsLocker = new object();

        #region Data and user interface methods
        /// <summary>
        /// Assigns the three fields as given, with no checks. Passing null clears the corresponding
        /// data, which later readers such as SendDrinkDispenserCredit then fail on.
        /// </summary>
        public void SetDataProperties(DbShop shop, DbTill till, DbVat[] vats)
        {
            TillData = till;
            ShopData = shop;
            Vats = vats;
        }

        /// <summary>
        /// Passing a status also publishes it through DeviceHealth and attaches an error code to
        /// the box (see CallMessageBox).
        /// </summary>
        public void MsgError(string message, DeviceHealthStatus status = null)
        {
            CallMessageBox(message, MessageBoxParameters.Icons.Error, null, status);
        }

        public void MsgInfo(string message, DeviceHealthStatus status = null)
        {
            CallMessageBox(message, MessageBoxParameters.Icons.Information, null, status);
        }

        /// <summary>
        /// Only warnings take an auto-close timeout. The other wrappers always pass null, so their
        /// boxes keep the MessageBoxParameters default.
        /// </summary>
        public void MsgWarning(string message, int? autoCloseTimeout = null, DeviceHealthStatus status = null)
        {
            CallMessageBox(message, MessageBoxParameters.Icons.Warning, autoCloseTimeout, status);
        }

        /// <summary>
        /// True only when the message box returns the integer 0. Any other value or type counts as
        /// no.
        /// </summary>
        public bool MsgQuestion(string message, DeviceHealthStatus status = null)
        {
            // The answer is whatever the host MessageBox callback returns. A null or non-int value
            // falls through the type test as no.
            object answer = CallMessageBox(message, MessageBoxParameters.Icons.Question, null, status);
            return answer is int && (int)answer == 0;
        }

        /// <summary>
        /// Shared by the four Msg methods: it builds the parameters, optionally reports device
        /// health and an error code, then returns the host callback's result unchanged.
        /// </summary>
        object CallMessageBox(string message, MessageBoxParameters.Icons icon, int? autoCloseTimeout, DeviceHealthStatus status)
        {
            // A new parameters object is built for each call, so settings such as the timeout
            // never carry over between boxes.
            var parameters = new MessageBoxParameters(message, icon);
            if (autoCloseTimeout.HasValue)
            {
                parameters.AutoCloseTimeout = autoCloseTimeout.Value;
            }
            // A health status is published before the box is shown. Its device type picks the
            // error sub-module and code. The checks run in order, so a device implementing both
            // IFiscalPrinter and IPrinter is classed as a fiscal printer.
            if (status != null)
            {
                DeviceHealth(status);
                // NONEX stays for devices matching none of the tests below, for example note
                // acceptors, displays or scales.
                var subModule = QUAVORIXDeviceManagerSubModules.NONEX;
                if (status.Device is IFiscalPrinter)
                {
                    subModule = QUAVORIXDeviceManagerSubModules.FIPTR;
                }
                else if (status.Device is ICreditCard)
                {
                    subModule = QUAVORIXDeviceManagerSubModules.EFTXX;
                }
                else if (status.Device is IPrinter)
                {
                    subModule = QUAVORIXDeviceManagerSubModules.PTRXX;
                }
                else if (status.Device is IDrawer)
                {
                    subModule = QUAVORIXDeviceManagerSubModules.DRAWX;
                }
                else if (status.Device is ICardReader)
                {
                    subModule = QUAVORIXDeviceManagerSubModules.CARDX;
                }
                else if (status.Device is IBarcodeReader)
                {
                    subModule = QUAVORIXDeviceManagerSubModules.BARCO;
                }
                // The code combines the manager's module, the chosen sub-module and the numeric
                // status code. The same three parts appear in the trace line that follows.
                parameters.ErrorCode = ErrorMessage.GetErrorCode(QUAVORIXModules.FE_DM, subModule, (uint)status.StatusCode);
                // status.Device must not be null, or this line throws.
                Trace.Trc(string.Format("QUAVORIX.DeviceManager - Source: {0} - Device: {1} - Code: {2}", subModule.ToString(), status.Device.DeviceName, (int)status.StatusCode));
            }
            // Runs after the health event has been raised, so subscribers see the status even
            // while a modal box waits for the operator.
            return MessageBox(parameters);
        }

        /// <summary>
        /// The two warning helpers differ only in background colour. Every call to WarningForm in
        /// this class passes false as its second argument.
        /// </summary>
        public void WarningError(string message)
        {
            var parameters = new WarningFormParameters(message);
            parameters.BackColor = WarningFormParameters.Color.Error;
            WarningForm(parameters, false);
        }

        public void WarningInformation(string message)
        {
            var parameters = new WarningFormParameters(message);
            parameters.BackColor = WarningFormParameters.Color.Warning;
            WarningForm(parameters, false);
        }

        /// <summary>
        /// Sends null parameters to the host's warning form. StartRepeatedMessage hands this method
        /// on as its close action.
        /// </summary>
        public void WarningClose()
        {
            WarningForm(null, false);
        }

        public string WarningCurrMessage()
        {
            // Asks the host for the message its warning form currently holds. This goes through
            // WarningFormCurrMessage, which must be set.
            return WarningFormCurrMessage();
        }

        /// <summary>
        /// Pumps pending Windows Forms messages on the calling thread only. Called from a worker
        /// thread, it does not process the UI thread's queue.
        /// </summary>
        public void DoEvents()
        {
            Application.DoEvents();
        }

        public string GetJobDescription()
        {
            // Callers must set ActionEvent. A null result from it throws on ToString.
            return ActionEvent(ActionRequests.QueueJobName, null).ToString();
        }

        /// <summary>
        /// Same contract as GetJobDescription: ActionEvent must be set and must return a non-null
        /// value, or ToString throws.
        /// </summary>
        public string GetSystemCurrency()
        {
            return ActionEvent(ActionRequests.SystemCurrency, null).ToString();
        }

        /// <summary>
        /// The text always goes to the printer first. The journal copy is optional.
        /// </summary>
        public void PrintTextFile(StringCollection strings, bool printOnJournal)
        {
            // The printer copy is requested first. If that call throws, the journal copy is never
            // requested.
            ActionEvent(ActionRequests.PrintOnPrinter, strings);
            if (printOnJournal)
            {
                ActionEvent(ActionRequests.PrintOnJournal, strings);
            }
        }

        /// <summary>
        /// A missing file is ignored silently. Trailing whitespace is trimmed from each line.
        /// </summary>
        public void PrintTextFile(string fileName, bool printOnJournal)
        {
            if (File.Exists(fileName))
            {
                var strings = new StringCollection();
                // StreamReader detects a byte-order mark and otherwise decodes as UTF-8, so files
                // saved in another code page may show wrong characters.
                using (var reader = new StreamReader(fileName))
                {
                    string line;
                    while ((line = reader.ReadLine()) != null)
                    {
                        // TrimEnd removes trailing spaces and tabs. Example: "Total   \t" becomes
                        // "Total", while leading spaces are kept.
                        strings.Add(line.TrimEnd());
                    }
                }
                // Delegates to the collection overload, so file printing and collection printing
                // share one route through ActionEvent.
                PrintTextFile(strings, printOnJournal);
            }
        }

        /// <summary>
        /// Only one table is used. With several subscribers the invocation returns the last
        /// handler's result. With none, the call throws inside GetBitmap's try, which logs it and
        /// then shows the missing-image error.
        /// </summary>
        public event QueryLocalDB QueryLocalDBCallback;

        public Bitmap GetBitmap(string code)
        {
            Bitmap bitmap = null;
            try
            {
                long bitmapCode;
                // Only a numeric code is used in the SQL, which keeps the query text to digits.
                if (!long.TryParse(code, out bitmapCode))
                {
                    Trace.Trc("DeviceManager.GetBitmap: Provided value '{0}' does not look like a bitmap code", code);
                    // A non-numeric code leaves here before the error box at the end, so the
                    // operator sees nothing and only the trace records it.
                    return null;
                }
                // Invariant formatting keeps the text free of group separators or culture-specific
                // signs. A negative code such as -5 is still accepted and queried as written.
                DataTable table = QueryLocalDBCallback("SELECT * FROM bitmaps WHERE code=" + bitmapCode.ToString(CultureInfo.InvariantCulture));
                if (table.Rows.Count > 0)
                {
                    // Only the first row is read when several rows share the code.
                    DataRow row = table.Rows[0];
                    // The as-cast gives null for a DBNull or non-binary column. No bitmap is built
                    // then, which leads to the error box below.
                    var bitmapData = row["bitmap_file"] as byte[];
                    if (bitmapData != null)
                    {
                        // The stream is not disposed because a Bitmap built from a stream needs it
                        // to stay open.
                        bitmap = new Bitmap(new MemoryStream(bitmapData));
                        // A transparent value of 1 makes the bitmap's default transparent colour
                        // clear.
                        if (Convert.ToInt32(row["transparent"]) == 1)
                        {
                            // Reached only for a transparent value of 1. A transparent column that
                            // cannot be converted throws after the bitmap already exists, so the
                            // exception is logged and the opaque bitmap is still returned.
                            bitmap.MakeTransparent();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Trace.LogException(ex);
            }
            // Any failure, including a missing row, missing data or an exception, shows an error
            // and returns null.
            if (bitmap == null)
            {
                // The message shows the code as passed in, so the operator can match it against
                // the bitmaps table.
                MsgError(Trl.T("Image with code '{0}' not present in the local database", code));
            }
            return bitmap;
        }

        /// <summary>
        /// The handler sends the job to the given server address and returns false with an error
        /// message on failure. With several subscribers, only the last handler's return value is
        /// tested.
        /// </summary>
        public event PrintEvent PrintEvent;

        /// <summary>
        /// Prints one job either on the print server or on a printer built just for this job from
        /// printerIni. Failures are reported by throwing, not by a return value.
        /// </summary>
        public void PrintJob(string printerIni, string job, bool slipPrinterOnly = false)
        {
            // When a print server is set, the job is sent there. Once the handler has sent it, the
            // job is not printed locally as well.
            if (PrinterServerAddress != null)
            {
                // The remote route is attempted only if the last IP check passed; otherwise
                // printing stops with a translated error.
                if (IPAddressUtils.LastCheckIpAddressWasValid)
                {
                    try
                    {
                        string errorMessage;
                        // A false result from the handler becomes an ArgumentException, so its
                        // message goes through the marker-stripping below. With no handler
                        // attached nothing is sent, no error is raised and the job is printed
                        // locally below.
                        if (PrintEvent != null && !PrintEvent(job, printerIni, PrinterServerAddress, out errorMessage))
                        {
                            throw new ArgumentException(errorMessage);
                        }
                        if (PrintEvent != null)
                        {
                            return;
                        }
                    }
                    catch (WebException)
                    {
                        // WebException is rethrown unchanged, keeping its type and status for
                        // callers. Only other exceptions are rewrapped below.
                        throw;
                    }
                    catch (Exception ex)
                    {
                        string message = ex.Message;
                        // Server messages may wrap the useful text between the markers "*#@#*" and
                        // "*@#@*". Only the text between them is kept. Example: "x*#@#*Paper
                        // out*@#@*y" becomes "Paper out".
                        int index = ex.Message.IndexOf("*#@#*");
                        if (index >= 0)
                        {
                            message = message.Substring(index + "*#@#*".Length);
                        }
                        index = message.IndexOf("*@#@*");
                        if (index >= 0)
                        {
                            message = message.Substring(0, index);
                        }
                        // The new exception is a plain Exception carrying only the trimmed
                        // message. The original exception is not attached as inner exception, so
                        // its type and stack are dropped.
                        throw new Exception(message);
                    }
                }
                else
                {
                    throw new Exception(Trl.T("Network not available, printing is not possible"));
                }
            }

            // Both start null. At most one driver is built per call, and for the first model group
            // the receipt object is also used as the slip printer.
            IPrinter printer = null;
            ISlipPrinter slipPrinter = null;
            try
            {
                // printerIni is parsed into a fresh IniValue on each call, and its Type setting
                // picks the driver below.
                var param = new IniValue(printerIni);
                string deviceName = param.ValueOf("Type", "");
                // ToUpper makes the type match case-insensitive. The upper-cased name is also
                // handed to several drivers as their model name.
                string deviceNameUpper = deviceName.ToUpper();

                switch (deviceNameUpper)
                {
                    // This is a subset of the receipt types that AddPrinter accepts. Names not
                    // listed here reach the default branch and, unless they end in .DLL, produce
                    // no printer.
                    case ("TM-T88"):
                    case ("TM-T88BT"):
                    case ("TM-T88BTI"):
                    case ("TM-P60"):
                    case ("MP-300"):
                    case ("MP-300BT"):
                    case ("SPP-R200"):
                        {
                            printer = new PrinterTM88(this, param, deviceNameUpper);
                            // For these models the printer object is also used as a slip printer.
                            // The cast throws if the class does not implement ISlipPrinter.
                            if (slipPrinterOnly)
                                slipPrinter = (ISlipPrinter)printer;
                            break;
                        }
                    case ("TM-U210"):
                    case ("TM-U220"):
                    case ("TM-U300"):
                    case ("TM-U230"):
                        {
                            printer = new PrinterTM2x0(this, param, deviceNameUpper);
                            break;
                        }
                    case ("TOSHIBAB-EP"):
                        {
                            printer = new PrinterToshibaBEP(this, param, deviceNameUpper);
                            break;
                        }
                    // The bitmap-printing types are accepted here and in AddPrinter, but
                    // CreatePrinter does not know them.
                    case ("BITMAPTM-T88"):
                        {
                            printer = new BitmapPrinterEpson(this, param, deviceNameUpper);
                            break;
                        }
                    case ("BITMAPIBM4610"):
                        {
                            printer = new BitmapPrinterIBM(this, param, deviceNameUpper);
                            break;
                        }
                    // This type yields only a slip printer, so the job takes the slip route below
                    // whatever slipPrinterOnly says.
                    case ("TM-L90"):
                        {
                            slipPrinter = new SlipPrinterTML90(this, param, deviceNameUpper);
                            break;
                        }
                    // One class serves both this type and the slip type below. The type name alone
                    // decides which variable receives the instance.
                    case ("WINDOWSBILL"):
                        {
                            printer = new WindowsPrinter(this, param);
                            break;
                        }
                    case ("WINDOWSSLIP"):
                        {
                            slipPrinter = new WindowsPrinter(this, param);
                            break;
                        }
                    case (""):
                        {
                            // Thrown inside the outer try, so the finally block still runs.
                            // printer is null at that point, so nothing is closed.
                            throw new ArgumentException(Trl.T("Shared printer Type not specified!"));
                        }
                    default:
                        {
                            try
                            {
                                // A plugin path chooses the interface by the section name (PRINTER
                                // or FISCAL_PRINTER). Any plugin or unknown-type failure is
                                // swallowed and leaves printer null.
                                if (deviceNameUpper.EndsWith(".DLL"))
                                {
                                    switch (param.Name.ToUpper())
                                    {
                                        case ("PRINTER"):
                                            printer = InitializeDevicePlugin(deviceName, typeof(IPrinter), ref param) as IPrinter;
                                            break;
                                        case ("FISCAL_PRINTER"):
                                        case ("FISCALPRINTER"):
                                            // A fiscal plugin is found through its IFiscalPrinter
                                            // classes and then used through IPrinter. If the
                                            // chosen class lacks IPrinter, the as-cast gives null
                                            // and nothing is printed.
                                            printer = InitializeDevicePlugin(deviceName, typeof(IFiscalPrinter), ref param) as IPrinter;
                                            break;
                                    }
                                }
                                else
                                {
                                    // The bare catch just below also catches this exception. An
                                    // unknown non-plugin type therefore ends with no printer and
                                    // no error raised to the caller.
                                    throw new ArgumentException(Trl.T("Unknown Shared printer Type {0}", deviceNameUpper));
                                }
                            }
                            catch
                            {
                                printer = null;
                            }
                            break;
                        }
                }

                // In slip-only mode a receipt printer is never used for the job, but it is still
                // closed in the finally block.
                if (printer != null && !slipPrinterOnly)
                {
                    // Subscribed only for this job, so an unavailability during printing reaches
                    // the manager's PrinterUnavailable event. The finally block removes the
                    // handler again.
                    printer.PrinterUnavailable += PrinterOnPrinterUnavailable;
                    // The synchronous call returns only when the driver is done. The return skips
                    // the slip path but still runs the finally block.
                    printer.PrintSyncronous(job);
                    return;
                }
                // Reached in slip-only mode, for slip-only types, or when no receipt printer was
                // built. With neither printer built, the method ends here without printing and
                // without raising an error.
                if (slipPrinter != null)
                {
                    var data = new SlipPrinterPrinterData { Data = job };
                    // Slip jobs printed here carry no totals or taxable amount; only the text is
                    // printed.
                    data.Total = 0;
                    data.TotalTaxableAmount = 0;
                    // Every slip job sent from PrintJob uses the Receipt print type.
                    data.Type = SlipPrinterPrinterData.PrintType.Receipt;
                    // A false result becomes an ArgumentException naming the upper-cased type,
                    // which the caller receives.
                    if (!slipPrinter.Print(data))
                    {
                        throw new ArgumentException(Trl.T("Error while printing on slip printer {0}", deviceNameUpper));
                    }
                }
            }
            finally
            {
                // Each job uses a freshly created printer. It is always unsubscribed and closed,
                // even after a failed print.
                if (printer != null)
                {
                    printer.PrinterUnavailable -= PrinterOnPrinterUnavailable;
                    printer.Close();
                }
            }
        }

        public bool StorePrinterBitmaps(Bitmap[] bitmaps)
        {
            // A fiscal printer takes precedence. When one exists, the plain printer does not
            // receive the bitmaps.
            if (FiscalPrinter != null)
            {
                return FiscalPrinter.StoreBitmapsFiscal(bitmaps);
            }
            // With neither a fiscal nor a plain printer configured, the result is false.
            return Printer != null && Printer.StoreBitmaps(bitmaps);
        }

        /// <summary>
        /// Only the types CreatePrinter knows can receive bitmaps this way. Bitmap-printing, slip
        /// and unknown types give false, and the printer built here is not registered with the
        /// manager.
        /// </summary>
        public bool StoreSharedPrinterBitmaps(DbSharedPrinter sharedPrinter, Bitmap[] bitmaps)
        {
            // An unknown type or a construction failure yields null and the method returns false.
            IPrinter printer = CreatePrinter(sharedPrinter.ToString());
            return printer != null && printer.StoreBitmaps(bitmaps);
        }

        /// <summary>
        /// Unlike PrintJob, there is no print-server route, and only plugin types can print. Errors
        /// propagate to the caller, and the plugin is closed in the finally block whether or not
        /// printing succeeded.
        /// </summary>
        public FiscalDocumentId PrintFiscalJob(string printerIni, string job, string voidCode)
        {
            FiscalDocumentId documentId = null;
            IFiscalPrinter fiscalPrinter = null;
            try
            {
                // Each call parses its own IniValue, so a plugin built here never shares settings
                // with the registered fiscal printer.
                var param = new IniValue(printerIni);
                string deviceName = param.ValueOf("Type", "");
                string deviceNameUpper = deviceName.ToUpper();

                // Only plugin fiscal printers are supported for shared fiscal jobs. Any other type
                // throws before printing.
                if (deviceNameUpper.EndsWith(".DLL"))
                {
                    // The direct cast cannot fail: InitializeDevicePlugin only builds classes
                    // assignable to the requested type and throws instead of returning null.
                    fiscalPrinter = (IFiscalPrinter)InitializeDevicePlugin(deviceName, typeof(IFiscalPrinter), ref param);
                }
                else if (deviceNameUpper == "")
                {
                    throw new ArgumentException(Trl.T("Shared printer Type not specified!"));
                }
                else
                {
                    throw new ArgumentException(Trl.T("Unknown Shared printer Type {0}", deviceNameUpper));
                }

                if (fiscalPrinter != null)
                {
                    // Whatever PrintFiscal returns, null included, is handed back to the caller
                    // unchanged.
                    documentId = fiscalPrinter.PrintFiscal(job, voidCode);
                }
            }
            finally
            {
                if (fiscalPrinter != null)
                {
                    // A new plugin instance is created for each job, so closing it here leaves the
                    // registered FiscalPrinter untouched.
                    fiscalPrinter.Close();
                }
            }
            return documentId;
        }

        /// <summary>
        /// Read-only view of the scale slot. It is null until AddScale runs and again after
        /// RemoveScale.
        /// </summary>
        public IScale Scale
        {
            get
            {
                return scale;
            }
        }

        /// <summary>
        /// Tare barcodes are active once SetScaleTareBarcode has stored a positive length.
        /// </summary>
        public bool ScaleWithBarcodeTare
        {
            get
            {
                return scaleBarcodeLength > 0;
            }
        }

        /// <summary>
        /// Set true by ProcessTareBarcode after a barcode tare is applied. Nothing in this class
        /// sets it back to false, so callers reset it.
        /// </summary>
        public bool ScaleBarcodeTareSet { get; set; }

        public ICoinDispenser CoinDispenser
        {
            get
            {
                return coinDispenser;
            }
        }

        public IWaiterKeyReader WaiterKey
        {
            get
            {
                return waiterKey;
            }
        }

        /// <summary>
        /// Only OpenDrawer reads this flag in this class. Printing, card readers and other devices
        /// behave the same in training mode.
        /// </summary>
        public bool TrainingMode
        {
            get
            {
                return trainingMode;
            }
            set
            {
                trainingMode = value;
            }
        }
        #endregion

        #region constructor
        /// <summary>
        /// Creates empty device lists and the journal printer, then starts both monitoring timers.
        /// Timer callbacks can therefore run before any device has been added.
        /// </summary>
        public DevManager()
        {
            peripheralsLog = new List<PeripheralLogEntry>();
            cardReaders = new List<ICardReader>();
            noteAcceptors = new List<INoteAcceptor>();
            creditCards = new List<ICreditCard>();
            displays = new List<IDisplay>();
            userDisplays = new List<IDisplay>();
            drawers = new List<IDrawer>();
            drinkDispensers = new List<IDrinkDispenser>();
            payAtTable = new List<IPayAtTable>();
            barcodeReaders = new List<IBarcodeReader>();
            JournalPrinter = new JournalPrinter(this);
            // Battery is checked every minute and wifi every 15 s, both starting 30 s after
            // construction. Both callbacks run on thread-pool threads.
            batteryLevelsTimer = new Timer(CheckBatteryLevel, null, 30 * 1000, 60 * 1000);
            radioLevelsTimer = new Timer(CheckRadioLevel, null, 30 * 1000, 15 * 1000);
        }

        /// <summary>
        /// Collects the list-held devices plus the coin dispenser. The printers, fiscal units,
        /// scale, pager and waiter key are not included.
        /// </summary>
        List<object> GetAllDevices()
        {
            var list = new List<object>();
            list.AddRange(cardReaders);
            list.AddRange(noteAcceptors);
            list.AddRange(creditCards);
            list.AddRange(displays);
            list.AddRange(drawers);
            list.AddRange(drinkDispensers);
            list.AddRange(payAtTable);
            list.AddRange(barcodeReaders);

            // The coin dispenser sits in a single slot, so it is added only when one is set.
            if (coinDispenser != null) list.Add(coinDispenser);

            // A new list is built on each call, so callers can filter it without touching the
            // manager's own lists.
            return list;
        }
        #endregion

        #region DoWork
        /// <summary>
        /// Raised both for the registered printer and for the short-lived printers PrintJob builds,
        /// through PrinterOnPrinterUnavailable.
        /// </summary>
        public event EventHandler PrinterUnavailable;

        /// <summary>
        /// The delegate is copied to a local first, so a subscriber removed on another thread
        /// between the null test and the call cannot cause a null invocation.
        /// </summary>
        protected virtual void OnPrinterUnavailable()
        {
            var handler = PrinterUnavailable;

            if (handler != null)
                handler(this, EventArgs.Empty);
        }

        /// <summary>
        /// Relays a level and a limit to OnBatteryLevelChange. CheckBatteryLevel raises the same
        /// event directly, with a limit of 0.
        /// </summary>
        void batteryLevel_OnBatteryLevelChange(int level, int batteryLevelLimit)
        {
            OnBatteryLevelChange?.Invoke(level, batteryLevelLimit);
        }

        /// <summary>
        /// Each list is closed device by device with errors logged, so one failing device does not
        /// stop the rest. The single devices after the lists are closed without protection, and the
        /// first exception from them ends the dispose. The timers are disposed first, so their checks do
        /// not reach the till's windows while it shuts down.
        /// </summary>
        public void Dispose()
        {
            int i;
            // Timer.Dispose without a wait handle stops future ticks but does not wait for a
            // callback that is already running, so a last check may still be in progress while
            // devices close.
            batteryLevelsTimer.Dispose();
            radioLevelsTimer.Dispose();
            // Close order: EFT terminals, card readers, note acceptors, displays, drawers, drink
            // dispensers, pay-at-table devices, barcode readers, then the single devices. An
            // object registered in two lists, such as a combined display and drawer, receives
            // Close once per list.
            for (i = 0; i < creditCards.Count; i++)
            {
                try
                {
                    creditCards[i].Close();
                }
                catch (Exception ex)
                {
                    Trace.Trc("Error while close creditCards: " + ex.Message);
                }
            }
            for (i = 0; i < cardReaders.Count; i++)
            {
                try
                {
                    cardReaders[i].Close();
                }
                catch (Exception ex)
                {
                    Trace.Trc("Error while close CardReaders: " + ex.Message);
                }
            }
            for (i = 0; i < noteAcceptors.Count; i++)
            {
                try
                {
                    noteAcceptors[i].Close();
                }
                catch (Exception ex)
                {
                    Trace.Trc("Error while close NoteAcceptors: " + ex.Message);
                }
            }
            // User displays are also in displays, so they are closed here. userDisplays itself is
            // not walked.
            for (i = 0; i < displays.Count; i++)
            {
                try
                {
                    displays[i].Close();
                }
                catch (Exception ex)
                {
                    Trace.Trc("Error while close displays: " + ex.Message);
                }
            }
            for (i = 0; i < drawers.Count; i++)
            {
                try
                {
                    drawers[i].Close();
                }
                catch (Exception ex)
                {
                    Trace.Trc("Error while close drawers: " + ex.Message);
                }
            }
            for (i = 0; i < drinkDispensers.Count; i++)
            {
                try
                {
                    drinkDispensers[i].Close();
                }
                catch (Exception ex)
                {
                    Trace.Trc("Error while close drinkDispensers: " + ex.Message);
                }
            }
            for (i = 0; i < payAtTable.Count; i++)
            {
                try
                {
                    payAtTable[i].Close();
                }
                catch (Exception ex)
                {
                    Trace.Trc("Error while close payAtTable: " + ex.Message);
                }
            }
            for (i = 0; i < barcodeReaders.Count; i++)
            {
                try
                {
                    barcodeReaders[i].Close();
                }
                catch (Exception ex)
                {
                    Trace.Trc("Error while close barcodeReaders: " + ex.Message);
                }
            }
            // A built-in fiscal model is stored both in Printer and in FiscalPrinter, so while it
            // holds both slots the same object receives Close here and again below.
            if (Printer != null)
            {
                Printer.Close();
            }
            if (SwedishFiscalUnit != null)
            {
                SwedishFiscalUnit.Close();
            }
            if (FiscalPrinter != null)
            {
                FiscalPrinter.Close();
            }
            if (TicketPrinter != null)
            {
                TicketPrinter.Close();
            }
            if (PagerDevice != null)
            {
                PagerDevice.Close();
            }
            if (waiterKey != null)
            {
                waiterKey.Close();
            }
            if (scale != null)
            {
                scale.Close();
            }
            if (coinDispenser != null)
            {
                coinDispenser.Close();
            }
        }
        #endregion

        #region Card reader methods

        /// <summary>
        /// The readers raise this event themselves once it is copied into them. The manager never
        /// raises it directly.
        /// </summary>
        public event CardReaderEvent CardEvent;

        /// <summary>
        /// There is no null check. A null reader throws at the event subscription before anything
        /// is added to the list.
        /// </summary>
        public void AddCardReader(ICardReader reader)
        {
            // The current CardEvent subscribers are copied into the reader at registration, so
            // CardEvent must be subscribed before readers are added. The same applies to
            // NoteEvent, DebitEvent, PayAtTable Command and WaiterKeyEvent.
            reader.CardEvent += CardEvent;
            cardReaders.Add(reader);
            // Index is the reader's position in cardReaders. It is what CardInfo.CardReaderHandle
            // refers to later.
            reader.Index = cardReaders.Count - 1;
        }

        /// <summary>
        /// Returns false and fills param.ErrorDescription for an empty, unknown or failing type,
        /// and exceptions from driver constructors never escape. The parameter is passed by ref
        /// because the plugin path replaces the caller's IniValue with the copy the plugin
        /// constructor received. The other configuration overloads follow the same pattern.
        /// </summary>
        public bool AddCardReader(ref IniValue param)
        {
            var result = true;
            string deviceName = param.ValueOf("Type", "");
            string deviceNameUpper = deviceName.ToUpper();

            // The entry is prepared before construction but stored only on success, so a failed
            // reader leaves no line in the configuration log.
            PeripheralLogEntry logEntry = new PeripheralLogEntry("READER", deviceNameUpper, param.ToString());

            try
            {
                // Plugin readers may be DLLs or EXEs. Success is logged and returned here, so the
                // shared log step at the end is skipped for plugins.
                if (deviceNameUpper.EndsWith(".DLL") || deviceNameUpper.EndsWith(".EXE"))
                {
                    // A plugin that cannot be loaded makes InitializeDevicePlugin throw
                    // ArgumentException. The catch below turns it into ErrorDescription.
                    AddCardReader((ICardReader)InitializeDevicePlugin(deviceName, typeof(ICardReader), ref param));
                    AddPeripheralLogEntry(logEntry);
                    return true;
                }

                switch (deviceNameUpper)
                {
                    // This driver and one further down receive the manager as well as their
                    // settings. The others get only the settings.
                    case ("VISION"):
                        {
                            AddCardReader(new CardReaderVision(this, param));
                            break;
                        }
                    case ("VALILEGIC"):
                        {
                            AddCardReader(new CardReaderValilegic(param));
                            break;
                        }
                    case ("EVIS"):
                        {
                            AddCardReader(new CardReaderEvis(param));
                            break;
                        }
                    case ("MAAS_PSE0110"):
                        {
                            AddCardReader(new CardReaderMaas(param));
                            break;
                        }
                    case ("KDE"):
                        {
                            AddCardReader(new CardReaderKDE(param));
                            break;
                        }
                    case ("NEDAP"):
                        {
                            AddCardReader(new CardReaderNedap(param));
                            break;
                        }
                    case ("AXIOHM31A"):
                        {
                            AddCardReader(new CardReaderAxiohm31A(param));
                            break;
                        }
                    case ("BMR41"):
                        {
                            AddCardReader(new CardReaderBmr41(param));
                            break;
                        }
                    case ("MAGTEK"):
                        {
                            AddCardReader(new CardReaderMagtek(param));
                            break;
                        }
                    case ("EMKPTR"):
                        {
                            AddCardReader(new CardReaderEmkPtr(param));
                            break;
                        }
                    case ("TRICARD"):
                        {
                            AddCardReader(new CardReaderTrifact(param));
                            break;
                        }
                    case ("PP8"):
                        {
                            AddCardReader(new CardReaderPP8(param));
                            break;
                        }
                    case ("SAGEMML30"):
                        {
                            AddCardReader(new CardReaderSagem(param));
                            break;
                        }
                    case ("KT10"):
                        {
                            AddCardReader(new CardReaderKT10(param));
                            break;
                        }
                    case ("SUREPOS"):
                        {
                            AddCardReader(new CardReaderSurePOS(param));
                            break;
                        }
                    case ("OMEGALINK"):
                        {
                            AddCardReader(new CardReaderLink(param));
                            break;
                        }
                    case ("SAECO"):
                        {
                            AddCardReader(new CardReaderSaeco(param));
                            break;
                        }
                    case ("SAECO2"):
                        {
                            AddCardReader(new CardReaderSaeco2(param));
                            break;
                        }
                    case ("MICROTRONIC"):
                        {
                            AddCardReader(new CardReaderMicrotronic(param));
                            break;
                        }
                    case ("UKEY"):
                        {
                            AddCardReader(new CardReaderUKey(param));
                            break;
                        }
                    case ("UKEYCL"):
                        {
                            AddCardReader(new CardReaderUKeyCL(param));
                            break;
                        }
                    case ("GIRONET"):
                        {
                            AddCardReader(new CardReaderGironet(param));
                            break;
                        }
                    case ("DIVA"):
                        {
                            AddCardReader(new CardReaderDiva(param));
                            break;
                        }
                    case ("BEETLE"):
                        {
                            AddCardReader(new CardReaderBeetle(param));
                            break;
                        }
                    case ("S64"):
                        {
                            AddCardReader(new CardReaderS64(param));
                            break;
                        }
                    case ("KAUFMANNMR1"):
                        {
                            AddCardReader(new CardReaderMR1(param));
                            break;
                        }
                    case ("EPSON"):
                        {
                            AddCardReader(new CardReaderEpson(param));
                            break;
                        }
                    case ("EUROLEGIC"):
                        {
                            AddCardReader(new CardReaderEuroLegic(param));
                            break;
                        }
                    // The same generic class is also accepted as a barcode reader type. Each
                    // configured section builds its own instance.
                    case ("GENERIC"):
                        {
                            AddCardReader(new GenericReader(param));
                            break;
                        }
                    case ("PAR"):
                        {
                            AddCardReader(new CardReaderPar(param));
                            break;
                        }
                    case ("TAGTRACER"):
                        {
                            AddCardReader(new CardReaderTagtracer(param));
                            break;
                        }
                    case ("TEC-KEYBOARD"):
                        {
                            AddCardReader(new CardReaderTecKeyboard(param));
                            break;
                        }
                    case ("CHIP-X"):
                        {
                            AddCardReader(new CardReaderChipX(param));
                            break;
                        }
                    case ("MEDIAL-C"):
                        {
                            AddCardReader(new CardReaderMedialC(param));
                            break;
                        }
                    case ("MAGNACARTA"):
                        {
                            AddCardReader(new CardReaderMagnaCarta(this, param));
                            break;
                        }
                    case ("SANKYOICT"):
                        {
                            AddCardReader(new CardReaderSankyoICT(param));
                            break;
                        }
                    case ("BENZING"):
                        {
                            AddCardReader(new CardReaderBenzing(param));
                            break;
                        }
                    case ("INTERCARD"):
                        {
                            AddCardReader(new CardReaderIntercard(param));
                            break;
                        }
                    // An empty Type gets its own message, distinct from the unknown-type text used
                    // by the default branch.
                    case (""):
                        {
                            param.ErrorDescription = Trl.T("Card Reader Type reader not specified!");
                            result = false;
                            break;
                        }
                    default:
                        {
                            // The message shows the upper-cased name, not the spelling written in
                            // the configuration.
                            param.ErrorDescription = Trl.T("Unknown Card reader Type {0}", deviceNameUpper);
                            result = false;
                            break;
                        }
                }
            }
            catch (Exception ex)
            {
                // Constructors reached through reflection wrap their exceptions, so the inner
                // message is shown to the user.
                if (ex is TargetInvocationException && ex.InnerException != null)
                {
                    ex = ex.InnerException;
                }
                // The device name and the cause appear on separate lines of the message.
                param.ErrorDescription = Trl.T("Cannot create card reader {0}:\n{1}", deviceNameUpper, ex.Message);
                result = false;
            }

            // Plugin readers logged and returned earlier, so this step logs built-in drivers only.
            if (result)
                AddPeripheralLogEntry(logEntry);

            return result;
        }
        #endregion

        #region Note Acceptor methods

        public event NoteAcceptorEvent NoteEvent;

        /// <summary>
        /// Nothing in this class removes note acceptors, so each Index stays equal to the
        /// acceptor's list position.
        /// </summary>
        public void AddNoteAcceptor(INoteAcceptor acceptor)
        {
            acceptor.NoteEvent += NoteEvent;
            noteAcceptors.Add(acceptor);
            // Index is the position used by NoteInfo.NoteAcceptorHandle.
            acceptor.Index = noteAcceptors.Count - 1;
        }

        public bool AddNoteAcceptor(ref IniValue param)
        {
            var result = true;
            string deviceName = param.ValueOf("Type", "");
            string deviceNameUpper = deviceName.ToUpper();

            PeripheralLogEntry logEntry = new PeripheralLogEntry("NOTE_ACCEPTOR", deviceNameUpper, param.ToString());

            try
            {
                // Only .DLL plugins are accepted here. An .EXE name falls to the default branch
                // and is reported as an unknown type, unlike card readers. Waiter keys, scales,
                // displays, printers, ticket printers, pagers and drawers also accept only .DLL.
                if (deviceNameUpper.EndsWith(".DLL"))
                {
                    AddNoteAcceptor((INoteAcceptor)InitializeDevicePlugin(deviceName, typeof(INoteAcceptor), ref param));
                    AddPeripheralLogEntry(logEntry);
                    return true;
                }

                switch (deviceNameUpper)
                {
                    case ("GBA"):
                        {
                            AddNoteAcceptor(new NoteAcceptorGBA(param));
                            break;
                        }
                    case ("MEI"):
                        {
                            AddNoteAcceptor(new NoteAcceptorMEI(param));
                            break;
                        }
                    case (""):
                        {
                            param.ErrorDescription = Trl.T("Note acceptor Type reader not specified!");
                            result = false;
                            break;
                        }
                    default:
                        {
                            param.ErrorDescription = Trl.T("Unknown Note acceptor Type {0}", deviceNameUpper);
                            result = false;
                            break;
                        }
                }
            }
            catch (Exception ex)
            {
                if (ex is TargetInvocationException && ex.InnerException != null)
                {
                    ex = ex.InnerException;
                }
                param.ErrorDescription = Trl.T("Cannot create Note acceptor {0}:\n{1}", deviceNameUpper, ex.Message);
                result = false;
            }

            if (result)
                AddPeripheralLogEntry(logEntry);

            return result;
        }

        /// <summary>
        /// True as soon as one acceptor is registered, whether or not it is currently enabled.
        /// </summary>
        public bool NoteAcceptorPresent
        {
            get
            {
                return noteAcceptors.Count > 0;
            }
        }
        #endregion

        #region CoinDispender methods

        /// <summary>
        /// Only one coin dispenser is kept. A later one replaces the earlier one without closing
        /// it.
        /// </summary>
        public void AddCoinDispenser(ICoinDispenser dispenser)
        {
            // The dispenser's own events are not wired up here. GiveCashChange calls it directly.
            coinDispenser = dispenser;
        }

        /// <summary>
        /// Plugins may be .DLL or .EXE. Every built-in type replaces any dispenser registered
        /// before it.
        /// </summary>
        public bool AddCoinDispenser(ref IniValue param)
        {
            var result = true;
            string deviceName = param.ValueOf("Type", "");
            string deviceNameUpper = deviceName.ToUpper();

            PeripheralLogEntry logEntry = new PeripheralLogEntry("COIN_DISPENSER", deviceNameUpper, param.ToString());

            try
            {
                if (deviceNameUpper.EndsWith(".DLL") || deviceNameUpper.EndsWith(".EXE"))
                {
                    AddCoinDispenser((ICoinDispenser)InitializeDevicePlugin(deviceName, typeof(ICoinDispenser), ref param));
                    AddPeripheralLogEntry(logEntry);
                    return true;
                }

                switch (deviceNameUpper)
                {
                    case ("KRAUTH"):
                        {
                            AddCoinDispenser(new CoinDispenserKrauth(param));
                            break;
                        }
                    case ("PAYLINK"):
                        {
                            AddCoinDispenser(new CoinDispenserPaylink(param));
                            break;
                        }
                    case (""):
                        {
                            param.ErrorDescription = Trl.T("Coun dispender Type not specified!");
                            result = false;
                            break;
                        }
                    default:
                        {
                            param.ErrorDescription = Trl.T("Unknown coin dispenser Type {0}", deviceNameUpper);
                            result = false;
                            break;
                        }
                }
            }
            catch (Exception ex)
            {
                if (ex is TargetInvocationException && ex.InnerException != null)
                {
                    ex = ex.InnerException;
                }
                param.ErrorDescription = Trl.T("Cannot create coin dispenser {0}:\n{1}", deviceNameUpper, ex.Message);
                result = false;
            }
            if (result)
                AddPeripheralLogEntry(logEntry);

            return result;
        }

        public CoinDispenserResult GiveCashChange(decimal amount)
        {
            // With no dispenser, change is reported as given, so the sale continues and change is
            // handed out manually.
            if (coinDispenser == null)
                return new CoinDispenserResult { Ok = true };

            // The amount is passed unchanged, and the dispenser's CoinDispenserResult is returned
            // as is.
            return coinDispenser.GiveChange(amount);
        }

        public bool CoinDispenserPresent
        {
            get
            {
                return coinDispenser != null;
            }
        }
        #endregion

        #region DeviceExecuteBroadcastCommand methods
        /// <summary>
        /// Raised only through OnDeviceExecuteBroadcastCommand, which passes sender and data
        /// through untouched.
        /// </summary>
        public event DeviceExecuteBroadcastCommandHandler DeviceExecuteBroadcastCommand;

        public void OnDeviceExecuteBroadcastCommand(object sender, object data)
        {
            DeviceExecuteBroadcastCommand?.Invoke(sender, data);
        }
        #endregion

        #region DrinkDispenser methods
        /// <summary>
        /// Copied into each dispenser's DebitEvent at registration, so handlers subscribed later do
        /// not reach dispensers already added.
        /// </summary>
        public event DrinkDispenserDebitEvent DrinkDispenserDebitEvent;

        /// <summary>
        /// Private: in this class, dispensers are registered only through the configuration
        /// overload below.
        /// </summary>
        void AddDrinkDispenser(IDrinkDispenser dispenser)
        {
            dispenser.DebitEvent += DrinkDispenserDebitEvent;
            drinkDispensers.Add(dispenser);
        }

        public bool AddDrinkDispenser(ref IniValue param)
        {
            var result = true;
            string deviceName = param.ValueOf("Type", "");
            string deviceNameUpper = deviceName.ToUpper();

            PeripheralLogEntry logEntry = new PeripheralLogEntry("DRINK_DISPENSER", deviceNameUpper, param.ToString());

            try
            {
                if (deviceNameUpper.EndsWith(".DLL") || deviceNameUpper.EndsWith(".EXE"))
                {
                    AddDrinkDispenser((IDrinkDispenser)InitializeDevicePlugin(deviceName, typeof(IDrinkDispenser), ref param));
                    AddPeripheralLogEntry(logEntry);
                    return true;
                }

                switch (deviceNameUpper)
                {
                    case ("WMF"):
                        {
                            AddDrinkDispenser(new DrinkDispenserWMF(param));
                            break;
                        }
                    case ("WMFSIMPLE"):
                        {
                            AddDrinkDispenser(new DrinkDispenserWMFSimple(param));
                            break;
                        }
                    case ("ADDIMAT"):
                        {
                            AddDrinkDispenser(new DrinkDispenserAddimat(param));
                            break;
                        }
                    case ("HARTON"):
                        {
                            AddDrinkDispenser(new DrinkDispenserHarton(param));
                            break;
                        }
                    case ("HAXBOX"):
                        {
                            // This is the only drink dispenser driver that receives the manager as
                            // well as its settings.
                            AddDrinkDispenser(new DrinkDispenserHaxbox(this, param));
                            break;
                        }
                    case ("SIEMENSSTAMP"):
                        {
                            AddDrinkDispenser(new DrinkDispenserStamp(param));
                            break;
                        }
                    case ("SMARTSCHANK"):
                        {
                            AddDrinkDispenser(new DrinkDispenserSmartSchank(param));
                            break;
                        }
                    case (""):
                        {
                            param.ErrorDescription = Trl.T("Drink dispenser Type not specified!");
                            result = false;
                            break;
                        }
                    default:
                        {
                            param.ErrorDescription = Trl.T("Unknown Drink dispenser Type {0}", deviceNameUpper);
                            result = false;
                            break;
                        }
                }
            }
            catch (Exception ex)
            {
                if (ex is TargetInvocationException && ex.InnerException != null)
                {
                    ex = ex.InnerException;
                }
                param.ErrorDescription = Trl.T("Cannot create drink dispenser {0}:\n{1}", deviceNameUpper, ex.Message);
                result = false;
            }
            if (result)
                AddPeripheralLogEntry(logEntry);

            return result;
        }

        public int[] GetAvailableDrinkDispensers()
        {
            // Returns null, not an empty array, when no drink dispensers are configured.
            if (drinkDispensers.Count > 0)
            {
                var list = new List<int>();
                foreach (IDrinkDispenser dispenser in drinkDispensers)
                {
                    // Codes from all dispensers are joined in registration order. A code listed by
                    // two dispensers appears twice in the result.
                    list.AddRange(dispenser.Codes);
                }
                return list.ToArray();
            }
            return null;
        }

        /// <summary>
        /// Enables every dispenser in order, with no error handling, so one throwing Enable stops
        /// the rest. SendDrinkDispenserCredit disables and re-enables one dispenser around each
        /// credit.
        /// </summary>
        public void EnableDrinkDispensers()
        {
            for (int i = 0; i < drinkDispensers.Count; i++)
            {
                // Indexed loop over the live list. Adding a dispenser from inside Enable would
                // extend the loop.
                drinkDispensers[i].Enable();
            }
        }

        /// <summary>
        /// The outcome is reported through credit.ErrorMessage. This method sets it only when the
        /// dispenser does not answer or no dispenser lists the code.
        /// </summary>
        public void SendDrinkDispenserCredit(DrinkDispenserCredit credit)
        {
            foreach (IDrinkDispenser dispenser in drinkDispensers)
            {
                bool found = false;

                // The inner loop keeps scanning after a match. found only records that some code
                // matched.
                foreach (int dispCode in dispenser.Codes)
                {
                    if (dispCode == credit.DrinkDispenserCode)
                    {
                        found = true;
                    }
                }
                if (found)
                {
                    // The dispenser is disabled during the credit send and re-enabled in the
                    // finally block, even when SendCredit throws.
                    if (!dispenser.Disable())
                    {
                        // The method returns before the try block, so the finally block's Enable
                        // never runs, and no other dispenser listing the same code is tried.
                        credit.ErrorMessage = Trl.T("The drink dispenser is not answering");
                        return;
                    }
                    try
                    {
                        // The lock serialises concurrent credits to the same dispenser object.
                        lock (dispenser)
                        {
                            dispenser.SendCredit(credit);
                            // Only the first dispenser that lists the code receives the credit.
                            return;
                        }
                    }
                    finally
                    {
                        dispenser.Enable();
                    }
                }
            }
            // Reached only when no dispenser lists the code. TillData must be set, or this line
            // throws.
            credit.ErrorMessage = Trl.T("The drink dispenser {0} is not present on the till {1}", credit.DrinkDispenserCode, TillData.Code);
        }
        #endregion

        #region PayAtTable methods
        public event PayAtTableEvent PayAtTableEvent;

        /// <summary>
        /// No Index is assigned, unlike card readers and terminals. The pay-at-table enable and
        /// disable methods address devices by list position only.
        /// </summary>
        public void AddPayAtTable(IPayAtTable device)
        {
            device.Command += PayAtTableEvent;
            payAtTable.Add(device);
        }

        public bool AddPayAtTable(ref IniValue param)
        {
            var result = true;
            string deviceName = param.ValueOf("Type", "");
            string deviceNameUpper = deviceName.ToUpper();

            PeripheralLogEntry logEntry = new PeripheralLogEntry("PAY_AT_TABLE", deviceNameUpper, param.ToString());

            try
            {
                if (deviceNameUpper.EndsWith(".DLL") || deviceNameUpper.EndsWith(".EXE"))
                {
                    // Pay-at-table devices exist only as plugins; any other type name is rejected.
                    AddPayAtTable((IPayAtTable)InitializeDevicePlugin(deviceName, typeof(IPayAtTable), ref param));
                }
                else if (deviceNameUpper == "")
                {
                    // An empty Type and any non-plugin name are both refused, and neither branch
                    // creates a device.
                    param.ErrorDescription = Trl.T("PayAtTable Type not specified!");
                    result = false;
                }
                else
                {
                    param.ErrorDescription = Trl.T("Unknown PayAtTable Type {0}", deviceNameUpper);
                    result = false;
                }
            }
            catch (Exception ex)
            {
                if (ex is TargetInvocationException && ex.InnerException != null)
                {
                    ex = ex.InnerException;
                }
                param.ErrorDescription = Trl.T("Cannot create PayAtTable {0}:\n{1}", deviceNameUpper, ex.Message);
                result = false;
            }
            // All three branches meet here. Only the plugin branch leaves result true, so plugins
            // are logged through this common step.
            if (result)
                AddPeripheralLogEntry(logEntry);

            return result;
        }
        #endregion

        #region WaiterKey methods

        /// <summary>
        /// Copied into the reader in AddWaiterKey. DequeueWaiterKeyEvent also raises it when it
        /// replays a postponed event.
        /// </summary>
        public event WaiterKeyReaderEvent WaiterKeyEvent;

        void AddWaiterKey(IWaiterKeyReader reader)
        {
            // KeyDequeueEvent lets the reader pull postponed events from this manager through
            // DequeueWaiterKeyEvent.
            reader.KeyEvent += WaiterKeyEvent;
            reader.KeyDequeueEvent += DequeueWaiterKeyEvent;
            // Only one reader is kept. A new one replaces the reference without closing the old
            // reader or removing the old subscriptions.
            waiterKey = reader;
        }

        public bool AddWaiterKey(ref IniValue param)
        {
            var result = true;
            string deviceName = param.ValueOf("Type", "");
            string deviceNameUpper = deviceName.ToUpper();

            PeripheralLogEntry logEntry = new PeripheralLogEntry("WAITERKEY", deviceNameUpper, param.ToString());

            try
            {
                // Only .DLL plugins are accepted for waiter keys.
                if (deviceNameUpper.EndsWith(".DLL"))
                {
                    AddWaiterKey((IWaiterKeyReader)InitializeDevicePlugin(deviceName, typeof(IWaiterKeyReader), ref param));
                    AddPeripheralLogEntry(logEntry);
                    return true;
                }

                switch (deviceNameUpper)
                {
                    case ("ADS"):
                        {
                            AddWaiterKey(new WaiterKeyADS(param));
                            break;
                        }
                    case ("HABIMAT"):
                        {
                            AddWaiterKey(new WaiterKeyHabimat(param));
                            break;
                        }
                    case ("ADDIMAT"):
                        {
                            AddWaiterKey(new WaiterKeyAddimat(param));
                            break;
                        }
                    case ("WMF"):
                        {
                            AddWaiterKey(new WaiterKeyWMF(param));
                            break;
                        }
                    case ("WMFSES"):
                        {
                            AddWaiterKey(new WaiterKeyWMFSes(param));
                            break;
                        }
                    case ("TMR900"):
                        {
                            AddWaiterKey(new WaiterKeyTMR900(param));
                            break;
                        }
                    case ("OLITRONIC"):
                        {
                            AddWaiterKey(new WaiterKeyOlitronic(param));
                            break;
                        }
                    case ("AURES"):
                        {
                            AddWaiterKey(new WaiterKeyAures(param));
                            break;
                        }
                    case (""):
                        {
                            param.ErrorDescription = Trl.T("Waiter key Type not specified!");
                            result = false;
                            break;
                        }
                    default:
                        {
                            param.ErrorDescription = Trl.T("Unknown Waiter key Type {0}", deviceNameUpper);
                            result = false;
                            break;
                        }
                }
            }
            catch (Exception ex)
            {
                if (ex is TargetInvocationException && ex.InnerException != null)
                {
                    ex = ex.InnerException;
                }
                param.ErrorDescription = Trl.T("Cannot create Waiter key {0}:\n{1}", deviceNameUpper, ex.Message);
                result = false;
            }
            if (result)
                AddPeripheralLogEntry(logEntry);

            return result;
        }

        /// <summary>
        /// Empty string when no reader exists. Otherwise it returns the reader's KeyNumber.
        /// </summary>
        public string CurrentWaiterKey
        {
            get
            {
                if (waiterKey == null)
                {
                    return "";
                }
                else
                {
                    return waiterKey.KeyNumber;
                }
            }
        }

        public void PosponeWaiterKeyEvent(WaiterKeyInfo info)
        {
            // Events are queued only while a waiter key reader exists; otherwise they are dropped.
            if (waiterKey != null)
            {
                lock (waiterKeyPosponedEvents)
                {
                    // Events are appended at the end, so DequeueWaiterKeyEvent replays them in the
                    // order they were postponed.
                    waiterKeyPosponedEvents.Add(info);
                }
            }
        }

        bool DequeueWaiterKeyEvent()
        {
            WaiterKeyInfo info = null;
            // The count is read outside the lock. The lock only makes the take-and-remove atomic
            // against PosponeWaiterKeyEvent.
            if (waiterKeyPosponedEvents.Count > 0)
            {
                lock (waiterKeyPosponedEvents)
                {
                    // Events are replayed oldest first, one per call. The return value tells the
                    // reader whether one was delivered.
                    info = waiterKeyPosponedEvents[0];
                    waiterKeyPosponedEvents.RemoveAt(0);
                }

                // The event is raised after the lock is released, so a handler can postpone a new
                // event without holding up other threads.
                WaiterKeyEvent?.Invoke(info);
            }
            return info != null;
        }
        #endregion

        #region Scale methods
        public event ScaleEvent ScaleEvent;

        /// <summary>
        /// The scale event is routed through a private handler, so ScaleEvent subscribers can
        /// change after the scale is added. Barcode readers use the same pattern.
        /// </summary>
        public void AddScale(IScale newScale)
        {
            newScale.ScaleEvent += Scale_ScaleEvent;
            // A previous scale is replaced without being closed. Use RemoveScale to close it.
            scale = newScale;
        }

        private void Scale_ScaleEvent(WeightInfo info)
        {
            ScaleEvent?.Invoke(info);
        }

        /// <summary>
        /// Closes and forgets the scale. The configuration log entry stays, and the manager's own
        /// ScaleEvent subscribers are untouched.
        /// </summary>
        public void RemoveScale()
        {
            if (scale != null)
            {
                // Close runs before the field is cleared. If Close throws, the scale stays
                // registered.
                scale.Close();
                scale = null;
            }
        }

        public bool AddScale(ref IniValue param)
        {
            var result = true;
            string deviceName = param.ValueOf("Type", "");
            string deviceNameUpper = deviceName.ToUpper();

            PeripheralLogEntry logEntry = new PeripheralLogEntry("SCALE", deviceNameUpper, param.ToString());

            try
            {
                if (deviceNameUpper.EndsWith(".DLL"))
                {
                    AddScale((IScale)InitializeDevicePlugin(deviceName, typeof(IScale), ref param));
                    AddPeripheralLogEntry(logEntry);
                    return true;
                }

                switch (deviceNameUpper)
                {
                    case ("METTLERVCO"):
                        {
                            AddScale(new ScaleMettlerVCO(param));
                            break;
                        }
                    case ("METTLER"):
                        {
                            AddScale(new ScaleMettler(param));
                            break;
                        }
                    case ("BERKEL210"):
                        {
                            AddScale(new ScaleBerkel210(param));
                            break;
                        }
                    case ("BERKEL300"):
                        {
                            AddScale(new ScaleBerkel300(param));
                            break;
                        }
                    // Both type names build the same driver class.
                    case ("CHECKOUTDIALOG"): 
                    case ("CHECKOUTDIALOG2"):
                        {
                            AddScale(new ScaleCheckoutDialog(param));
                            break;
                        }
                    case ("SOEHNLE"):
                        {
                            AddScale(new ScaleSoehnle(param));
                            break;
                        }
                    case ("BIZERBA"):
                        {
                            AddScale(new ScaleBizerba(param));
                            break;
                        }
                    case ("OHAUS"):
                        {
                            AddScale(new ScaleOhaus(param));
                            break;
                        }
                    case (""):
                        {
                            param.ErrorDescription = Trl.T("Scale Type not specified!");
                            result = false;
                            break;
                        }
                    default:
                        {
                            param.ErrorDescription = Trl.T("Unknown Scale Type {0}", deviceNameUpper);
                            result = false;
                            break;
                        }
                }
            }
            catch (Exception ex)
            {
                if (ex is TargetInvocationException && ex.InnerException != null)
                {
                    ex = ex.InnerException;
                }
                param.ErrorDescription = Trl.T("Cannot create Scale {0}:\n{1}", deviceNameUpper, ex.Message);
                result = false;
            }
            if (result)
                AddPeripheralLogEntry(logEntry);

            return result;
        }

        /// <summary>
        /// Returns true only when every rule passed. An option value that cannot be cast to the
        /// expected type throws, and its message becomes ErrorDescription.
        /// </summary>
        public bool SetScaleTareBarcode(TareBarcodeOptions options)
        {
            try
            {
                // A Length of 0 or less switches tare barcodes off, because ScaleWithBarcodeTare
                // tests only this field.
                scaleBarcodeLength = (int)options.Length;
                scaleBarcodeIdPosition = (int)options.IdStart;
                scaleBarcodeIdPattern = (string)options.IdPattern;
                scaleBarcodeTareStart = (int)options.TareStart;
                scaleBarcodeTareLength = (int)options.TareLenght;

                // Every check runs and each failure overwrites ErrorDescription, so only the last
                // failing rule is reported. The field values are stored even when invalid.
                if (scaleBarcodeLength <= 0)
                {
                    options.ErrorDescription = "Invalid value of 'Lenght' parameter";
                }
                // An ID check is optional. When either IdPosition or IdPattern is set, both must
                // be valid.
                if (scaleBarcodeIdPosition != 0 || scaleBarcodeIdPattern != "")
                {
                    // Positions are 1-based and must lie inside the barcode length.
                    if (scaleBarcodeIdPosition <= 0 || scaleBarcodeIdPosition > scaleBarcodeLength)
                    {
                        options.ErrorDescription = "Invalid value of 'IdPosition' parameter";
                    }
                    if (scaleBarcodeIdPattern == "")
                    {
                        options.ErrorDescription = "Invalid value of 'IdPattern' parameter";
                    }
                }
                // Start and length are each bounded by the barcode length on their own. Their sum
                // is not checked here, so a range past the end surfaces only when
                // ProcessTareBarcode reads it.
                if (scaleBarcodeTareStart <= 0 || scaleBarcodeTareStart > scaleBarcodeLength)
                {
                    options.ErrorDescription = "Invalid value of 'TareStart' parameter";
                }
                if (scaleBarcodeTareLength <= 0 || scaleBarcodeTareLength > scaleBarcodeLength)
                {
                    options.ErrorDescription = "Invalid value of 'TareLength' parameter";
                }
            }
            catch (Exception ex)
            {
                // An exception ends validation early. Fields assigned before it keep their new
                // values.
                options.ErrorDescription = ex.Message;
            }
            // Success means no rule wrote an error. This assumes ErrorDescription starts out null.
            return options.ErrorDescription == null;
        }
        #endregion

        #region BarcodeReader methods
        public event BarcodeReaderEvent BarcodeReaderEvent;

        /// <summary>
        /// There is no null check. Readers are never removed, so an index passed to the enable and
        /// disable methods keeps pointing at the same reader.
        /// </summary>
        public void AddBarcodeReader(IBarcodeReader reader)
        {
            reader.BarcodeEvent += BarcodeEvent;
            barcodeReaders.Add(reader);
        }

        private void BarcodeEvent(BarcodeInfo info)
        {
            BarcodeReaderEvent?.Invoke(info);
        }

        /// <summary>
        /// Returns true only when the barcode was applied as a scale tare. False leaves it for
        /// normal handling, including when no scale or no tare layout is set.
        /// </summary>
        public bool ProcessTareBarcode(BarcodeInfo info)
        {
            if (Scale != null && ScaleWithBarcodeTare)
            {
                try
                {
                    // Only barcodes of exactly the configured length are treated as tare codes.
                    // Others fall through so they can be handled as normal barcodes.
                    if (info.Barcode.Length == scaleBarcodeLength)
                    {
                        // The pattern must appear at the 1-based ID position. IdPosition 0 means
                        // no ID check.
                        if (scaleBarcodeIdPosition == 0 || info.Barcode.Substring(scaleBarcodeIdPosition - 1).StartsWith(scaleBarcodeIdPattern))
                        {
                            // The tare digits are grams and are converted to kg. Example:
                            // TareStart 8, TareLength 5 and the digits "00250" give 0.25 kg.
                            // Non-numeric digits or a range past the end throw, which is logged
                            // and returns false.
                            decimal tare = Convert.ToDecimal(info.Barcode.Substring(scaleBarcodeTareStart - 1, scaleBarcodeTareLength)) / 1000;
                            Trace.Trc("Barcode tare read: {0} kg", tare);
                            // The tare is set in kilograms, as computed on the line above.
                            Scale.Tare = tare;
                            // Set only after Tare has been assigned, so a throwing assignment
                            // leaves the flag as it was.
                            ScaleBarcodeTareSet = true;
                            return true;
                        }
                    }
                }
                catch (Exception ex)
                {
                    Trace.LogException(ex, false);
                }
            }
            return false;
        }

        public bool AddBarcodeReader(ref IniValue param)
        {
            var result = true;
            string deviceName = param.ValueOf("Type", "");
            string deviceNameUpper = deviceName.ToUpper();

            PeripheralLogEntry logEntry = new PeripheralLogEntry("BARCODE", deviceNameUpper, param.ToString());

            try
            {
                if (deviceNameUpper.EndsWith(".DLL") || deviceNameUpper.EndsWith(".EXE"))
                {
                    AddBarcodeReader((IBarcodeReader)InitializeDevicePlugin(deviceName, typeof(IBarcodeReader), ref param));
                    AddPeripheralLogEntry(logEntry);
                    return true;
                }

                switch (deviceNameUpper)
                {
                    case ("SYMBOL"):
                        {
                            AddBarcodeReader(new BarcodeReaderSymbol(param));
                            break;
                        }
                    case ("GENERIC"):
                        {
                            AddBarcodeReader(new GenericReader(param));
                            break;
                        }
                    case ("PSC"):
                        {
                            AddBarcodeReader(new BarcodeReaderPSC(param));
                            break;
                        }
                    case (""):
                        {
                            param.ErrorDescription = Trl.T("Barcode reader Type not specified!");
                            result = false;
                            break;
                        }
                    default:
                        {
                            param.ErrorDescription = Trl.T("Unknown Barcode reader Type {0}", deviceNameUpper);
                            result = false;
                            break;
                        }
                }
            }
            catch (Exception ex)
            {
                if (ex is TargetInvocationException && ex.InnerException != null)
                {
                    ex = ex.InnerException;
                }
                param.ErrorDescription = Trl.T("Cannot create Barcode reader {0}:\n{1}", deviceNameUpper, ex.Message);
                result = false;
            }
            if (result)
                AddPeripheralLogEntry(logEntry);
            return result;
        }

        /// <summary>
        /// Offers a key transition, down or up with its scan code, to each reader in registration
        /// order. True means some reader handled it.
        /// </summary>
        public bool ManageBarcodeKey(bool down, int scancode)
        {
            // The first reader that handles the key consumes it, so later readers never see it.
            foreach (IBarcodeReader reader in barcodeReaders)
            {
                if (reader.ManageKey(down, scancode))
                {
                    return true;
                }
            }
            return false;
        }
        #endregion

        #region Customer Display methods
        public void AddUserDisplay(IDisplay display)
        {
            // User displays are also added to displays, so Display() writes to them as well.
            userDisplays.Add(display);
            AddDisplay(display);
        }

        /// <summary>
        /// The item is removed from both lists so NumDisplays stays consistent.
        /// </summary>
        public void RemoveUserDisplay(IDisplay display)
        {
            if (userDisplays.Contains(display))
            {
                userDisplays.Remove(display);
            }
            if (displays.Contains(display))
            {
                RemoveDisplay(display);
            }
        }

        /// <summary>
        /// Null is ignored, which lets AddFiscalPrinter pass a plugin that is not a display.
        /// </summary>
        public void AddDisplay(IDisplay display)
        {
            if (display != null)
            {
                displays.Add(display);
            }
        }

        /// <summary>
        /// List.Remove drops only the first matching entry, so a display added twice stays in the
        /// list once.
        /// </summary>
        public void RemoveDisplay(IDisplay display)
        {
            displays.Remove(display);
        }

        public bool AddDisplay(ref IniValue param)
        {
            var result = true;
            string deviceName = param.ValueOf("Type", "");
            string deviceNameUpper = deviceName.ToUpper();

            PeripheralLogEntry logEntry = new PeripheralLogEntry("DISPLAY", deviceNameUpper, param.ToString());

            try
            {
                if (deviceNameUpper.EndsWith(".DLL"))
                {
                    AddDisplay((IDisplay)InitializeDevicePlugin(deviceName, typeof(IDisplay), ref param));
                    AddPeripheralLogEntry(logEntry);
                    return true;
                }

                switch (deviceNameUpper)
                {
                    case ("BA63"):
                        {
                            AddDisplay(new DisplayBeetleBA63(param));
                            break;
                        }
                    case ("OPOS"):
                        {
                            AddDisplay(new DisplayOPOS(param));
                            break;
                        }
                    case ("PAR"):
                        {
                            AddDisplay(new DisplayPar(param));
                            break;
                        }
                    case ("PAREVERSERV"):
                        {
                            AddDisplay(new DisplayParEverserv(param));
                            break;
                        }
                    case ("METTLERVCO"):
                        {
                            AddDisplay(new DisplayMettlerVCO(param));
                            break;
                        }
                    case ("EPSON"):
                        {
                            AddDisplay(new DisplayEpson(param));
                            break;
                        }
                    case ("SUREPOS"):
                        {
                            // This SurePOS unit is registered as both display and drawer.
                            // AddDrawer ignores it if it reports no drawers.
                            DisplaySurePOS s = new DisplaySurePOS(param);
                            AddDisplay(s);
                            AddDrawer(s);
                            break;
                        }
                    case ("NCR-5972"):
                        {
                            AddDisplay(new DisplayNCR(param));
                            break;
                        }
                    case (""):
                        {
                            param.ErrorDescription = Trl.T("Display Type not specified!");
                            result = false;
                            break;
                        }
                    default:
                        {
                            param.ErrorDescription = Trl.T("Unknown Display Type {0}", deviceNameUpper);
                            result = false;
                            break;
                        }
                }
            }
            catch (Exception ex)
            {
                if (ex is TargetInvocationException && ex.InnerException != null)
                {
                    ex = ex.InnerException;
                }
                param.ErrorDescription = Trl.T("Cannot create Display {0}:\n{1}", deviceNameUpper, ex.Message);
                result = false;
            }
            if (result)
                AddPeripheralLogEntry(logEntry);
            return result;
        }
        #endregion

        #region Printer methods

        public void AddPrinter(IPrinter printer)
        {
            if (printer != null)
            {
                this.Printer = printer;
                // The manager forwards the printer's unavailability through its own
                // PrinterUnavailable event. A replaced printer is not unsubscribed.
                printer.PrinterUnavailable += PrinterOnPrinterUnavailable;
            }
        }

        void PrinterOnPrinterUnavailable (object sender, EventArgs eventArgs)
        {
            OnPrinterUnavailable();
        }

        /// <summary>
        /// Null is ignored, so a fiscal plugin without slip support leaves SlipPrinter as it was.
        /// </summary>
        public void AddSlipPrinter(ISlipPrinter printer)
        {
            if (printer != null)
            {
                this.SlipPrinter = printer;
            }
        }

        /// <summary>
        /// Covers receipt, slip and bitmap types. Slip types fill SlipPrinter and leave Printer
        /// unchanged, while receipt types replace Printer and subscribe to its unavailability.
        /// </summary>
        public bool AddPrinter(ref IniValue param)
        {
            var result = true;
            IPrinter deviceNameAssemblyPlugIn = null;
            string deviceName = param.ValueOf("Type", "");
            string deviceNameUpper = deviceName.ToUpper();

            PeripheralLogEntry logEntry = new PeripheralLogEntry("PRINTER", deviceNameUpper, param.ToString());

            try
            {
                if (deviceNameUpper.EndsWith(".DLL"))
                {
                    // A plugin found through IPrinter is registered as the receipt printer only,
                    // even if its class also implements other printer interfaces.
                    deviceNameAssemblyPlugIn = InitializeDevicePlugin(deviceName, typeof(IPrinter), ref param) as IPrinter;
                    AddPrinter(deviceNameAssemblyPlugIn);
                    AddPeripheralLogEntry(logEntry);
                    return true;
                }

                switch (deviceNameUpper)
                {
                    case ("TM-T88"):
                    case ("TM-T88BT"):
                    case ("TM-T88BTI"):
                    case ("TM-P60"):
                    case ("MP-300"):
                    case ("MP-300BT"):
                    case ("WINTEC-WIN91PT"):
                        {
                            AddPrinter(new PrinterTM88(this, param, deviceNameUpper));
                            break;
                        }
                    // Both alias names are normalised to one model string, so the driver sees the
                    // same name either way.
                    case ("BIXOLON-SPP-R200"):
                    case ("SPP-R200"):
                        {
                            AddPrinter(new PrinterTM88(this, param, "SPP-R200"));
                            break;
                        }
                    case ("TM-U210"):
                    case ("TM-U220"):
                    case ("TM-U300"):
                    case ("TM-U230"):
                        {
                            AddPrinter(new PrinterTM2x0(this, param, deviceNameUpper));
                            break;
                        }
                    case ("TOSHIBAB-EP"):
                        {
                            AddPrinter(new PrinterToshibaBEP(this, param, deviceNameUpper));
                            break;
                        }
                    case ("TEST"):
                        {
                            AddPrinter(new TestPrinter(this, param));
                            break;
                        }
                    case ("WINDOWSBILL"):
                        {
                            AddPrinter(new WindowsPrinter(this, param));
                            break;
                        }
                    // This type uses the same class as the bill type above but fills the slip slot
                    // instead.
                    case ("WINDOWSSLIP"):
                        {
                            AddSlipPrinter(new WindowsPrinter(this, param));
                            break;
                        }
                    case ("OPOS"):
                        {
                            AddPrinter(new PrinterOPOS(this, param));
                            break;
                        }
                    case ("METTLERVCO"):
                        {
                            AddPrinter(new PrinterMettlerVCO(this, param));
                            break;
                        }
                    case ("4610"):
                    case ("IBM4610"):
                        {
                            AddPrinter(new Printer4610(this, param, deviceNameUpper));
                            break;
                        }
                    case ("AXIOHM-A794"):
                    case ("AXIOHM-A798"):
                        {
                            AddPrinter(new AxiohmA79X(this, param, deviceNameUpper));
                            break;
                        }
                    // The types from here through the neighbouring slip models register only a
                    // slip printer. The two bitmap types after them return to the receipt slot.
                    case ("TM-J7100"):
                        {
                            AddSlipPrinter(new PrinterTM7x00(this, param, deviceNameUpper));
                            break;
                        }
                    case ("TM-U295"):
                        {
                            AddSlipPrinter(new SlipPrinterTMU295(this, param, deviceNameUpper));
                            break;
                        }
                    case ("TM-U590"):
                        {
                            AddSlipPrinter(new SlipPrinterTMU590(this, param, deviceNameUpper));
                            break;
                        }
                    case ("TM-H5000"):
                    case ("TM-H6000"):
                        {
                            AddSlipPrinter(new SlipPrinterTMH5000(this, param, deviceNameUpper));
                            break;
                        }
                    case ("4610SLIP"):
                    case ("IBM4610SLIP"):
                        {
                            AddSlipPrinter(new SlipPrinter4610(this, param, deviceNameUpper));
                            break;
                        }
                    case ("AXIOHM-A758"):
                        {
                            AddSlipPrinter(new SlipPrinterAxiohmA758(this, param, deviceNameUpper));
                            break;
                        }
                    case ("TM-L90"):
                        {
                            AddSlipPrinter(new SlipPrinterTML90(this, param, deviceNameUpper));
                            break;
                        }
                    case ("CUSTOM-NEO'S"):
                        {
                            AddSlipPrinter(new SlipPrinterNeos(this, param, deviceNameUpper));
                            break;
                        }
                    case ("BITMAPTM-T88"):
                        {
                            AddPrinter(new BitmapPrinterEpson(this, param, deviceNameUpper));
                            break;
                        }
                    case ("BITMAPIBM4610"):
                        {
                            AddPrinter(new BitmapPrinterIBM(this, param, deviceNameUpper));
                            break;
                        }
                    case (""):
                        {
                            param.ErrorDescription = Trl.T("Printer Type not specified!");
                            result = false;
                            break;
                        }
                    default:
                        {
                            param.ErrorDescription = Trl.T("Unknown Printer Type {0}", deviceNameUpper);
                            result = false;
                            break;
                        }
                }
            }
            catch (Exception ex)
            {
                if (ex is TargetInvocationException && ex.InnerException != null)
                {
                    ex = ex.InnerException;
                }
                param.ErrorDescription = Trl.T("Cannot create Printer {0}:\n{1}", deviceNameUpper, ex.Message);
                result = false;
            }
            if (result)
                AddPeripheralLogEntry(logEntry);
            return result;
        }

        /// <summary>
        /// Builds a printer without registering it; StoreSharedPrinterBitmaps uses it. It knows
        /// fewer types than AddPrinter and returns null for the rest, so failures show up only as
        /// null.
        /// </summary>
        public IPrinter CreatePrinter(string printerIni)
        {
            var param = new IniValue(printerIni);
            
            IPrinter deviceNameAssemblyPlugIn = null;
            string deviceName = param.ValueOf("Type", "");
            string deviceNameUpper = deviceName.ToUpper();

            try
            {
                if (deviceNameUpper.EndsWith(".DLL"))
                {
                    // Plugin errors, including the ArgumentException for an assembly without a
                    // usable class, are logged by the catch below and yield null.
                    deviceNameAssemblyPlugIn = InitializeDevicePlugin(deviceName, typeof(IPrinter), ref param) as IPrinter;
                    return deviceNameAssemblyPlugIn;
                }

                switch (deviceNameUpper)
                {
                    case ("TM-T88"):
                    case ("TM-T88BT"):
                    case ("TM-P60"):
                    case ("MP-300"):
                    case ("MP-300BT"):
                    case ("WINTEC-WIN91PT"):
                        {
                            // The printer returned here is not registered with the manager. The
                            // caller owns it and must close it.
                            return new PrinterTM88(this, param, deviceNameUpper);
                        }
                    case ("BIXOLON-SPP-R200"):
                    case ("SPP-R200"):
                        {
                            return new PrinterTM88(this, param, "SPP-R200");
                        }
                    case ("TM-U210"):
                    case ("TM-U220"):
                    case ("TM-U300"):
                    case ("TM-U230"):
                        {
                            return new PrinterTM2x0(this, param, deviceNameUpper);
                        }
                    case ("TOSHIBAB-EP"):
                        {
                            return new PrinterToshibaBEP(this, param, deviceNameUpper);
                        }
                    default:
                        {
                            // Unknown, empty and slip types all return null here without any
                            // message to the operator.
                            return null;
                        }
                }
            }
            catch (Exception ex)
            {
                Trace.LogException(ex);
            }
            return null;
        }

        /// <summary>
        /// Replaces the fiscal slot only. The configuration overload is what also registers the
        /// object as receipt printer and in other roles.
        /// </summary>
        public void AddFiscalPrinter(IFiscalPrinter printer)
        {
            FiscalPrinter = printer;
        }

        public bool AddFiscalPrinter(ref IniValue param)
        {
            var result = true;
            string deviceName = param.ValueOf("Type", "");
            string deviceNameUpper = deviceName.ToUpper();

            PeripheralLogEntry logEntry = new PeripheralLogEntry("FISCALPRINTER", deviceNameUpper, param.ToString());

            try
            {
                // These model names are redirected to a plugin. The original type is kept as
                // DeviceName and the Type setting is rewritten so the plugin sees its own name.
                if (deviceNameUpper == "MF-THF" || deviceNameUpper == "MF-EJ" || deviceNameUpper == "MF-TH230")
                {
                    param.AddParamValue("DeviceName", deviceName);
                    deviceName = "FiscalPrinterWincor.dll";
                    deviceNameUpper = deviceName.ToUpper();
                    param.AddParamValue("Type", deviceName);
                }

                if (deviceNameUpper.EndsWith(".DLL"))
                {
                    // One plugin object can fill several roles. Each Add call ignores null, so
                    // only the interfaces the plugin implements are registered.
                    var plugin = InitializeDevicePlugin(deviceName, typeof(IFiscalPrinter), ref param); 
                    // IFiscalPrinter is guaranteed by the plugin search, so this cast needs no
                    // check. The roles after it use as-casts that give null where unsupported.
                    AddFiscalPrinter((IFiscalPrinter)plugin);
                    AddPrinter(plugin as IPrinter);
                    // The plugin is registered as the slip printer only when it manages fiscal
                    // invoices.
                    if (((IFiscalPrinter)plugin).ManagesFiscalInvoices)
                        AddSlipPrinter(plugin as ISlipPrinter);
                    AddDisplay(plugin as IDisplay);
                    // AddDrawer also skips the plugin when it reports zero drawers.
                    AddDrawer(plugin as IDrawer);
                    AddPeripheralLogEntry(logEntry);
                    return true;
                }

                switch (deviceNameUpper)
                {
                    // These fiscal model names share one driver class, which receives the
                    // upper-cased name so it can tell them apart.
                    case ("K3-F"):
                    case ("KR-99"):
                    case ("KR-211"):
                    case ("PD-215"):
                    case ("KUBE"):
                    case ("VKP80II"):
                        {
                            var p = new PrinterKR211(this, param, deviceNameUpper);
                            // Built-in fiscal models are also installed as the receipt printer,
                            // replacing any printer set earlier.
                            AddPrinter(p);
                            AddFiscalPrinter(p);
                            break;
                        }
                    case ("POSNET-THERMAL"):
                        {
                            var p = new FiscalPrinterPOSNET(this, param);
                            AddPrinter(p);
                            AddFiscalPrinter(p);
                            break;
                        }
                    case ("FP-90"):
                        {
                            var p = new PrinterFP90(this, param);
                            AddPrinter(p);
                            AddFiscalPrinter(p);
                            break;
                        }
                    case ("ER400III"):
                        {
                            var p = new PrinterER400III(this, param);
                            AddPrinter(p);
                            AddFiscalPrinter(p);
                            break;
                        }
                    // This type and the next share one driver class and differ only in the slip
                    // registration.
                    case ("IBM4610-KD5"):
                        {
                            var p = new Printer4610KDx(this, param);
                            AddPrinter(p);
                            AddFiscalPrinter(p);
                            break;
                        }
                    case ("IBM4610-KD3"):
                        {
                            var p = new Printer4610KDx(this, param);
                            AddPrinter(p);
                            AddFiscalPrinter(p);
                            // Only the KD3 model also serves as the slip printer.
                            AddSlipPrinter(p);
                            break;
                        }
                    case ("FP-T88FVA"):
                        {
                            var p = new FiscalPrinterUpos(this, param, deviceNameUpper);
                            AddPrinter(p);
                            AddFiscalPrinter(p);
                            break;
                        }
                    case ("NCR-2214"):
                    case ("NCR-2215"):
                    case ("NCR-REALPOSEJBUGGED"):
                        {
                            var p = new PrinterFiscalNCR(this, param, deviceNameUpper);
                            AddPrinter(p);
                            AddFiscalPrinter(p);
                            break;
                        }
                    case ("PRT100FX"):
                    case ("PRT200FX"):
                        {
                            var p = new PrinterPRT100FX(this, param, deviceNameUpper);
                            AddPrinter(p);
                            AddFiscalPrinter(p);
                            break;
                        }
                    case (""):
                        {
                            param.ErrorDescription = Trl.T("Fiscal printer Type not specified!");
                            result = false;
                            break;
                        }
                    default:
                        {
                            param.ErrorDescription = Trl.T("Unknown Fiscal printer Type {0}", deviceNameUpper);
                            result = false;
                            break;
                        }
                }
            }
            catch (Exception ex)
            {
                if (ex is TargetInvocationException && ex.InnerException != null)
                {
                    ex = ex.InnerException;
                }
                param.ErrorDescription = Trl.T("Cannot create Fiscal Printer {0}:\n{1}", deviceNameUpper, ex.Message);
                result = false;
            }
            if (result)
                AddPeripheralLogEntry(logEntry);
            return result;
        }

        /// <summary>
        /// Plugin-only, like pay-at-table. The log entry is built after construction, so it records
        /// param as the plugin constructor left it, not the configured text.
        /// </summary>
        public bool AddSwedishFiscalUnit(ref IniValue param)
        {
            var result = true;
            string deviceName = param.ValueOf("Type", "");
            string deviceNameUpper = deviceName.ToUpper();

            try
            {
                if (deviceNameUpper.EndsWith(".DLL"))
                {
                    // The fiscal unit is logged only after success, and is not added to any other
                    // role.
                    SwedishFiscalUnit = (ISwedishFiscalUnit)InitializeDevicePlugin(deviceName, typeof(ISwedishFiscalUnit), ref param);
                }
                else if (deviceNameUpper == "")
                {
                    param.ErrorDescription = Trl.T("Swedish fiscal unit Type not specified!");
                    result = false;
                }
                else
                {
                    param.ErrorDescription = Trl.T("Unknown swedish fiscal unit Type {0}", deviceNameUpper);
                    result = false;
                }
            }
            catch (Exception ex)
            {
                if (ex is TargetInvocationException && ex.InnerException != null)
                {
                    ex = ex.InnerException;
                }
                param.ErrorDescription = Trl.T("Cannot create swedish fiscal unit {0}:\n{1}", deviceNameUpper, ex.Message);
                result = false;
            }
            if (result)
                AddPeripheralLogEntry(new PeripheralLogEntry("SWEDISHFISCALUNIT", deviceNameUpper, param.ToString()));

            return result;
        }

        public void AddTicketPrinter(ITicketPrinter printer)
        {
            TicketPrinter = printer;
        }

        public bool AddTicketPrinter(ref IniValue param)
        {
            var result = true;
            string deviceName = param.ValueOf("Type", "");
            string deviceNameUpper = deviceName.ToUpper();

            PeripheralLogEntry logEntry = new PeripheralLogEntry("TICKETPRINTER", deviceNameUpper, param.ToString());
            try
            {
                if (deviceNameUpper.EndsWith(".DLL"))
                {
                    var dev = InitializeDevicePlugin(deviceName, typeof(ITicketPrinter), ref param);
                    AddTicketPrinter((ITicketPrinter)dev);
                    AddPeripheralLogEntry(logEntry);
                    return true;
                }

                switch (deviceNameUpper)
                {
                    case ("ZEBRA"):
                        {
                            AddTicketPrinter(new ZebraPrinter(this, param));
                            break;
                        }
                    case ("TECX72"):
                        {
                            AddTicketPrinter(new TecTicketPrinter(this, param));
                            break;
                        }
                    case ("GENERIC"):
                        {
                            AddTicketPrinter(new GenericTicketPrinter(this, param));
                            break;
                        }
                    case (""):
                        {
                            param.ErrorDescription = Trl.T("Ticket printer Type not specified!");
                            result = false;
                            break;
                        }
                    default:
                        {
                            param.ErrorDescription = Trl.T("Unknown Ticket printer Type {0}", deviceNameUpper);
                            result = false;
                            break;
                        }
                }
            }
            catch (Exception ex)
            {
                if (ex is TargetInvocationException && ex.InnerException != null)
                {
                    ex = ex.InnerException;
                }
                param.ErrorDescription = Trl.T("Cannot create Ticket Printer {0}:\n{1}", deviceNameUpper, ex.Message);
                result = false;
            }
            if (result)
                AddPeripheralLogEntry(logEntry);
            return result;
        }

        public void AddPagerDevice(IPagerDevice pager)
        {
            PagerDevice = pager;
        }

        public bool AddPagerDevice(ref IniValue param)
        {
            var result = true;
            string deviceName = param.ValueOf("Type", "");
            string deviceNameUpper = deviceName.ToUpper();
            PeripheralLogEntry logEntry = new PeripheralLogEntry("PAGER", deviceNameUpper, param.ToString());
            try
            {
                // Pager plugins go through the common log step below, unlike most other device
                // types, which log and return early.
                if (deviceNameUpper.EndsWith(".DLL"))
                {
                    var pager = InitializeDevicePlugin(deviceName, typeof(IPagerDevice), ref param);
                    AddPagerDevice((IPagerDevice)pager);
                }
                else
                {
                    switch (deviceNameUpper)
                    {
                        case ("CST"):
                            {
                                // Built-in pager drivers receive the manager as well as their
                                // settings.
                                AddPagerDevice(new CSTPager(this, param));
                                break;
                            }
                        case ("LRS"):
                            {
                                AddPagerDevice(new LRSPager(this, param));
                                break;
                            }
                        case ("DS"):
                        case ("DISCOVERSYSTEMS"):
                            {
                                AddPagerDevice(new DiscoverSystemsPager(this, param));
                                break;
                            }
                        case (""):
                            {
                                param.ErrorDescription = Trl.T("Pager Type not specified!");
                                result = false;
                                break;
                            }
                        default:
                            {
                                param.ErrorDescription = Trl.T("Unknown pager Type {0}", deviceNameUpper);
                                result = false;
                                break;
                            }
                    }
                }
            }
            catch (Exception ex)
            {
                if (ex is TargetInvocationException && ex.InnerException != null)
                {
                    ex = ex.InnerException;
                }
                param.ErrorDescription = Trl.T("Cannot create Pager Device{0}:\n{1}", deviceNameUpper, ex.Message);
                result = false;
            }
            if (result)
                AddPeripheralLogEntry(logEntry);
            return result;
        }
        #endregion

        #region Fiscal printer methods

        /// <summary>
        /// These four methods call FiscalPrinter without a null check, so they work only while a
        /// fiscal printer is configured. The data object only supplies the date or closure range.
        /// </summary>
        public void PrintEJByDate(FiscalPrinterPrintByDateData param)
        {
            FiscalPrinter.PrintEJByDate(param.DateFrom, param.DateTo);
        }

        public void PrintEJByClosureNumber(FiscalPrinterPrintByNumData param)
        {
            FiscalPrinter.PrintEJByClosureNumber(param.ClosingNumFrom, param.ClosingNumTo);
        }

        public void PrintFiscalReportByDate(FiscalPrinterPrintByDateData param)
        {
            FiscalPrinter.PrintFiscalReportByDate(param.DateFrom, param.DateTo);
        }

        public void PrintFiscalReportByClosureNum(FiscalPrinterPrintByNumData param)
        {
            FiscalPrinter.PrintFiscalReportByClosureNum(param.ClosingNumFrom, param.ClosingNumTo);
        }
        #endregion

        #region Display methods

        public void Display(string line1, string line2)
        {
            // Lines are padded or cut to exactly 20 characters. A null line throws.
            line1 = line1.PadRight(20, ' ').Substring(0, 20);
            // Example: "Total" becomes "Total" followed by 15 spaces, and a 25-character line
            // loses its last 5 characters.
            line2 = line2.PadRight(20, ' ').Substring(0, 20);
            // Every display, user displays included, gets the same two lines. A display that
            // throws stops the rest from being updated.
            int i;
            for (i = 0; i < displays.Count; i++)
            {
                displays[i].Display(line1, line2);
            }
        }

        /// <summary>
        /// Writes only to displays added through AddUserDisplay. Other customer displays keep what
        /// they showed.
        /// </summary>
        public void UserDisplay(string line1, string line2)
        {
            // The same 20-character fitting applies to user displays.
            line1 = line1.PadRight(20, ' ').Substring(0, 20);
            line2 = line2.PadRight(20, ' ').Substring(0, 20);
            int i;
            for (i = 0; i < userDisplays.Count; i++)
            {
                userDisplays[i].Display(line1, line2);
            }
        }
        #endregion

        #region Drawer methods

        /// <summary>
        /// Devices that report zero drawers are ignored. This lets AddFiscalPrinter and the SUREPOS
        /// display offer themselves as drawers without adding empty entries.
        /// </summary>
        public void AddDrawer(IDrawer drawer)
        {
            if (drawer != null && drawer.NumDrawers > 0)
            {
                drawers.Add(drawer);
            }
        }

        public bool AddDrawer(ref IniValue param)
        {
            var result = true;
            string deviceName = param.ValueOf("Type", "");
            string deviceNameUpper = deviceName.ToUpper();

            PeripheralLogEntry logEntry = new PeripheralLogEntry("DRAWER", deviceNameUpper, param.ToString());

            try
            {
                if (deviceNameUpper.EndsWith(".DLL"))
                {
                    AddDrawer((IDrawer)InitializeDevicePlugin(deviceName, typeof(IDrawer), ref param));
                    AddPeripheralLogEntry(logEntry);
                    return true;
                }

                switch (deviceNameUpper)
                {
                    case ("OPOS"):
                        {
                            AddDrawer(new DrawerOPOS(param));
                            break;
                        }
                    case ("TEST"):
                        {
                            AddDrawer(new DrawerTest(param));
                            break;
                        }
                    case ("AURES"):
                        {
                            AddDrawer(new AuresDrawer(param));
                            break;
                        }
                    case ("PAR"):
                        {
                            AddDrawer(new DrawerPar(param));
                            break;
                        }
                    case ("PAREVERSERV"):
                        {
                            AddDrawer(new DrawerParEverserv(param));
                            break;
                        }
                    case ("METTLERVCO"):
                        {
                            AddDrawer(new DrawerMettlerVCO(param));
                            break;
                        }
                    case ("CROSSBOW"):
                        {
                            AddDrawer(new DrawerCrossbow(param));
                            break;
                        }
                    case ("BEETLE"):
                        {
                            AddDrawer(new DrawerBeetle(param));
                            break;
                        }
                    case ("SUREPOS"):
                        {
                            AddDrawer(new DrawerSurePOS(param));
                            break;
                        }
                    case (""):
                        {
                            param.ErrorDescription = Trl.T("Drawer Type not specified!");
                            result = false;
                            break;
                        }
                    default:
                        {
                            param.ErrorDescription = Trl.T("Unknown Drawer Type {0}", deviceNameUpper);
                            result = false;
                            break;
                        }
                }
            }
            catch (Exception ex)
            {
                if (ex is TargetInvocationException && ex.InnerException != null)
                {
                    ex = ex.InnerException;
                }
                param.ErrorDescription = Trl.T("Cannot create Drawer {0}:\n{1}", deviceNameUpper, ex.Message);
                result = false;
            }
            if (result)
                AddPeripheralLogEntry(logEntry);
            return result;
        }

        public int NumDrawers
        {
            // Total count over all drawer devices. Global drawer numbers run from 0 to this value
            // minus 1.
            get
            {
                int num = 0;
                foreach (IDrawer drawer in drawers)
                {
                    // Example: devices reporting 2 and 3 drawers give 5, so valid global numbers
                    // are 0 to 4.
                    num += drawer.NumDrawers;
                }
                return num;
            }
        }

        public int NumDisplays
        {
            get
            {
                // Displays added through AddUserDisplay are also in displays, so they are
                // subtracted to count only the others.
                return displays.Count - userDisplays.Count;
            }
        }

        /// <summary>
        /// True if any device reports an open drawer. IsOpen takes no drawer number, so each device
        /// answers for all its drawers.
        /// </summary>
        public bool IsDrawerOpen()
        {
            if (NumDrawers > 0)
            {
                // Drawer status asked too soon after an open command can be unreliable. The call
                // blocks until DrawerEnquiryWaitTime ms have passed since the last OpenDrawer.
                // Example: opened 100 ms ago with the default 300 leaves a sleep of about 200 ms.
                var timeout = drawerOpenTimestamp.AddMilliseconds(DrawerEnquiryWaitTime) - DateTime.Now;
                if (timeout.TotalMilliseconds > 0)
                {
                    Trace.Trc(@"Waiting Drawer enquiry timeout: {0}", timeout.TotalMilliseconds);
                    // This sleeps on the calling thread, which may be the UI thread.
                    Thread.Sleep(Convert.ToInt32(timeout.TotalMilliseconds));
                }
            }

            // With no drawer devices the wait above is skipped, the loop does not run, and the
            // result is false.
            var isOpen = false;
            foreach (IDrawer drawer in drawers)
            {
                if (drawer.IsOpen())
                {
                    isOpen = true;
                    break;
                }
            }
            return isOpen;
        }

        public void OpenDrawer(int drawerNum)
        {
            // The timestamp is set even in training mode, so a status check that follows still
            // waits the enquiry delay.
            drawerOpenTimestamp = DateTime.Now;

            if (TrainingMode)
            {
                Trace.Trc(@"Drawer {0} open skipped because the FE is in training mode", drawerNum);
                return;
            }

            // This trace is written before the range check, so it shows the requested number
            // rather than the clamped one. A negative number is not clamped and reaches the first
            // device unchanged.
            Trace.Trc(@"Drawer {0} opened", drawerNum);
            if (NumDrawers > 0)
            {
                // Out-of-range numbers are clamped to the last drawer rather than rejected.
                // Example: 3 drawers in total and drawerNum 7 opens drawer 2.
                if (drawerNum >= NumDrawers)
                {
                    drawerNum = NumDrawers - 1;
                }
                // drawerNum is a global index across all drawer devices in insertion order. Each
                // device's count is subtracted until the index falls inside one. Example: devices
                // with 2 and 3 drawers and global index 3 open local drawer 1 of the second
                // device.
                foreach (IDrawer drawer in drawers)
                {
                    if (drawerNum < drawer.NumDrawers)
                    {
                        drawer.Open(drawerNum);
                        break;
                    }
                    else
                    {
                        drawerNum -= drawer.NumDrawers;
                    }
                }
            }
        }
        #endregion

        #region EnableDisable methods

        /// <summary>
        /// Every reader gets the command. The result is false if any reader refused it.
        /// </summary>
        public bool SendCommandToBarcodeReaders(BarcodeReaderCommand command)
        {
            bool result = true;
            foreach (IBarcodeReader reader in barcodeReaders)
            {
                // Commands go out in registration order, and a refusal does not stop the remaining
                // readers from receiving it.
                if (!reader.Command(command))
                {
                    result = false;
                }
            }
            return result;
        }

        /// <summary>
        /// Covers card, barcode and pay-at-table readers plus the waiter key. Note acceptors and
        /// drink dispensers have their own enable calls.
        /// </summary>
        public void EnableReaders()
        {
            EnableCardReaders(int.MaxValue);
            EnableBarcodeReaders(int.MaxValue);
            // For pay-at-table devices, enabling means calling Start. DisableReaders undoes it
            // with Close.
            EnablePayAtTableReaders(int.MaxValue);
            if (waiterKey != null)
            {
                waiterKey.Enable();
            }
        }

        public void DisableReaders()
        {
            DisableCardReaders(int.MaxValue);
            DisableBarcodeReaders(int.MaxValue);
            DisablePayAtTableReaders(int.MaxValue);
            if (waiterKey != null)
            {
                waiterKey.Disable();
            }
        }

        public bool EnableCardReaders(int readerIndex)
        {
            bool result = false;
            for (int i = 0; i < cardReaders.Count; i++)
            {
                // int.MaxValue selects all readers. Otherwise only the reader at that position is
                // touched, and the result says whether it existed.
                if (readerIndex == int.MaxValue || i == readerIndex)
                {
                    cardReaders[i].Enable();
                    result = true;
                }
            }
            return result;
        }

        /// <summary>
        /// Same selection rule as EnableCardReaders: int.MaxValue selects all readers, any other
        /// value selects one position. An out-of-range index touches nothing and returns false.
        /// </summary>
        public bool EnableBarcodeReaders(int readerIndex)
        {
            bool result = false;
            for (int i = 0; i < barcodeReaders.Count; i++)
            {
                if (readerIndex == int.MaxValue || i == readerIndex)
                {
                    barcodeReaders[i].Enable();
                    result = true;
                }
            }
            return result;
        }

        public bool DisableBarcodeReaders(int readerIndex)
        {
            bool result = false;
            for (int i = 0; i < barcodeReaders.Count; i++)
            {
                if (readerIndex == int.MaxValue || i == readerIndex)
                {
                    barcodeReaders[i].Disable();
                    result = true;
                }
            }
            return result;
        }

        public bool EnablePayAtTableReaders(int readerIndex)
        {
            bool result = false;
            for (int i = 0; i < payAtTable.Count; i++)
            {
                if (readerIndex == int.MaxValue || i == readerIndex)
                {
                    payAtTable[i].Start();
                    result = true;
                }
            }
            return result;
        }

        public bool DisablePayAtTableReaders(int readerIndex)
        {
            bool result = false;
            for (int i = 0; i < payAtTable.Count; i++)
            {
                if (readerIndex == int.MaxValue || i == readerIndex)
                {
                    // Pay-at-table devices have no disable call; they are stopped with Close and
                    // restarted with Start.
                    payAtTable[i].Close();
                    result = true;
                }
            }
            return result;
        }

        public bool DisableCardReaders(int readerIndex)
        {
            // Example: with three readers and index 1, readers 0 and 2 are disabled and reader 1
            // is enabled.
            bool result = false;
            for (int i = 0; i < cardReaders.Count; i++)
            {
                // int.MaxValue disables every reader. A non-negative index disables every reader
                // except that one, and enables the reader at that index. A negative index enables
                // all readers. The result is true whenever at least one reader exists.
                if (readerIndex == int.MaxValue || (readerIndex >= 0 && i != readerIndex))
                {
                    cardReaders[i].Disable();
                    result = true;
                }
                else
                {
                    cardReaders[i].Enable();
                    result = true;
                }
            }
            return result;
        }

        /// <summary>
        /// Stops at the first reader that fails to eject. Later readers are not asked.
        /// </summary>
        public bool EjectCards()
        {
            foreach (ICardReader reader in cardReaders)
            {
                if (!reader.Eject())
                {
                    return false;
                }
            }
            return true;
        }

        public bool EjectCard(CardInfo info)
        {
            // An out-of-range handle reports success, so a card from an unknown reader does not
            // block the caller.
            if (info.CardReaderHandle < 0 || info.CardReaderHandle >= cardReaders.Count)
            {
                return true;
            }
            // For a valid handle, the reader's own Eject result is returned.
            return cardReaders[info.CardReaderHandle].Eject();
        }

        public void WriteCard(CardInfo info)
        {
            // An unknown handle is reported as a failed write that asks for reprogramming, instead
            // of throwing.
            if (info.CardReaderHandle < 0 || info.CardReaderHandle >= cardReaders.Count)
            {
                info.WriteContinueResult = CardInfo.WriteContinue.Choose;
                info.WriteCardResult = CardInfo.WriteResult.GenericWriteError;
            }
            else
            {
                cardReaders[info.CardReaderHandle].CardWrite(info);
            }
        }

        /// <summary>
        /// Every acceptor receives the same timeout and maximum amount. The trace records only the
        /// timeout.
        /// </summary>
        public void EnableNoteAcceptors(int secondsTimeout, decimal maximumAmount)
        {
            Trace.Trc(@"Note acceptors enabled for {0} seconds", secondsTimeout);
            for (int i = 0; i < noteAcceptors.Count; i++)
            {
                noteAcceptors[i].Enable(secondsTimeout, maximumAmount);
            }
        }

        public void DisableNoteAcceptors()
        {
            Trace.Trc("Note acceptors disabled");
            foreach (INoteAcceptor na in noteAcceptors)
            {
                na.Disable();
            }
        }

        public bool EjectNote(NoteInfo info)
        {
            bool result;
            // An unknown handle counts as a failed eject.
            if (info.NoteAcceptorHandle < 0 || info.NoteAcceptorHandle >= noteAcceptors.Count)
            {
                result = false;
            }
            else
            {
                result = noteAcceptors[info.NoteAcceptorHandle].Eject();
            }
            Trace.Log("Note {0} eject result: {1}", info.NoteValue, result);
            return result;
        }

        public NoteAcceptorStackResult StackNote(NoteInfo info)
        {
            NoteAcceptorStackResult result;
            if (info.NoteAcceptorHandle < 0 || info.NoteAcceptorHandle >= noteAcceptors.Count)
            {
                // An unknown handle is reported as Jammed, so the note is not treated as stacked.
                result = NoteAcceptorStackResult.Jammed;
            }
            else
            {
                result = noteAcceptors[info.NoteAcceptorHandle].Stack();
            }
            Trace.Log("Note {0} stack result: {1}", info.NoteValue, result);
            return result;
        }

        /// <summary>
        /// Only the receipt printer is enabled. The slip, fiscal and ticket printers are left
        /// alone.
        /// </summary>
        public void EnablePrinters()
        {
            if (Printer != null)
            {
                Printer.Enable();
            }
        }
        #endregion

        #region Credit Card methods

        public event BackgroundCreditCardAuthorizationTerminatedEvent BackgroundCreditCardAuthorizationEvent;

        /// <summary>
        /// Scans only assemblies already loaded into the AppDomain, so a terminal class in an
        /// assembly that has not been loaded yet is not found.
        /// </summary>
        static IEnumerable<Type> GetLoadableCreditCards()
        {
            try
            {
                var CCtype = typeof(ICreditCard);
                // The query is lazy, so errors from GetLoadableTypes surface during enumeration,
                // not inside this try.
                return AppDomain.CurrentDomain.GetAssemblies().Select(a => GetLoadableTypes(a).Where(CCtype.IsAssignableFrom))
                    .SelectMany(i => i)
                    .Where(t => !t.IsInterface);
            }
            catch (Exception)
            {
                return Enumerable.Empty<Type>();
            }

        }

        /// <summary>
        /// Null is rejected with ArgumentNullException before any reflection runs.
        /// </summary>
        internal static IEnumerable<Type> GetLoadableTypes(Assembly assembly)
        {
            if (assembly == null)
            {
                throw new ArgumentNullException("assembly");
            }
            try
            {
                return assembly.GetTypes();
            }
            catch (ReflectionTypeLoadException ex)
            {
                // When some types cannot load, the types that did load are still returned, minus
                // the null entries.
                return ex.Types.Where(t => t != null);
            }
        }

        public void AddCreditCard(ICreditCard creditCard)
        {
            // The handler is copied from the event at the time of the call. Subscribers added to
            // BackgroundCreditCardAuthorizationEvent later are not forwarded to this terminal.
            creditCard.BackgroundAuthorizationTerminatedEvent += BackgroundCreditCardAuthorizationEvent;
            creditCards.Add(creditCard);
            creditCard.Index = creditCards.Count - 1;
        }

        /// <summary>
        /// Names resolve in this order: redirected names, plugin files, built-in terminal names,
        /// then a search of loaded ICreditCard classes by class name.
        /// </summary>
        public bool AddCreditCard(ref IniValue param)
        {
            var result = true;
            string deviceName = param.ValueOf("Type", "");
            string deviceNameUpper = deviceName.ToUpper();

            PeripheralLogEntry logEntry = new PeripheralLogEntry("CREDITCARD", deviceNameUpper, param.ToString());

            try
            {
                switch (deviceNameUpper)
                {
                    // These terminal names are served by a plugin. The original name is passed on
                    // as DeviceName.
                    case ("INGENICO"):
                    case ("SAGEM"):
                        {
                            param.AddParamValue("DeviceName", deviceName);
                            deviceName = "CreditCardConcert.dll";
                            deviceNameUpper = deviceName.ToUpper();
                            break;
                        }
                }

                if (deviceNameUpper.EndsWith(".DLL") || deviceNameUpper.EndsWith(".EXE"))
                {
                    AddCreditCard((ICreditCard)InitializeDevicePlugin(deviceName, typeof(ICreditCard), ref param));
                    AddPeripheralLogEntry(logEntry);
                    return true;
                }

                switch (deviceNameUpper)
                {
                    // Each built-in terminal receives the manager as well as its settings.
                    case ("PEPPER"):
                        {
                            AddCreditCard(new CreditCardPepper(this, param));
                            break;
                        }
                    case ("WINEPTS"):
                        {
                            AddCreditCard(new CreditCardWinEpts(this, param));
                            break;
                        }
                    case ("QPAY"):
                        {
                            AddCreditCard(new CreditCardQPay(this, param));
                            break;
                        }
                    case ("YESPAY"):
                        {
                            AddCreditCard(new CreditCardYespay(this, param));
                            break;
                        }
                    case (""):
                        {
                            param.ErrorDescription = Trl.T("Terminal Type not specified!");
                            result = false;
                            break;
                        }
                    default:
                        // Unknown names are matched against every loaded ICreditCard class by
                        // class name, ignoring case and allowing a "CreditCard" prefix and/or
                        // suffix. Example: "QPAY" would match a class named QPayCreditCard. The
                        // class needs a (DevManager, IniValue) constructor.
                        var ccToCreate = GetLoadableCreditCards().Where(cr => CardReadersAreEqualByName(cr.Name, deviceNameUpper)).FirstOrDefault();

                        if (ccToCreate != default(Type))
                        {
                            // Activator throws MissingMethodException when the class has no
                            // matching constructor. Constructor failures arrive as
                            // TargetInvocationException and are unwrapped by the catch below.
                            AddCreditCard((ICreditCard)Activator.CreateInstance(ccToCreate, new object[] {this, param}));
                            break;
                        }

                        // Reached only when no loaded class matches the name either.
                        param.ErrorDescription = Trl.T("Unknown Terminal Type {0}", deviceNameUpper);
                            result = false;
                            break;
                }
            }
            catch (Exception ex)
            {
                if (ex is TargetInvocationException && ex.InnerException != null)
                {
                    ex = ex.InnerException;
                }
                param.ErrorDescription = Trl.T("Cannot create Credit Card {0}:\n{1}", deviceNameUpper, ex.Message);
                result = false;
            }
            if (result)
                AddPeripheralLogEntry(logEntry);
            return result;
        }

        /// <summary>
        /// Example: a configured name ABC matches classes named ABC, CreditCardAbc, AbcCreditCard
        /// or CreditCardAbcCreditCard.
        /// </summary>
        internal static bool CardReadersAreEqualByName(string s1, string s2)
        {
            var suffix = "CREDITCARD";
            // s1 is the class name. The suffix is tried before, after and around the configured
            // name.
            return StringsAreEqual(s1, s2) || StringsAreEqual(s1, suffix + s2) || StringsAreEqual(s1, s2 + suffix) || StringsAreEqual(s1, suffix + s2 + suffix);
        }

        /// <summary>
        /// The comparison uses the invariant culture and ignores case, so the result does not
        /// depend on the till's regional settings.
        /// </summary>
        internal static bool StringsAreEqual(string s1, string s2)
        {
            return s1.Equals(s2, StringComparison.InvariantCultureIgnoreCase);
        }

        /// <summary>
        /// Names are returned in list order, so position i belongs to the terminal with
        /// TerminalIndex i.
        /// </summary>
        public string[] GetEFTTerminals()
        {
            string[] names = new string[creditCards.Count];
            for (int i = 0; i < creditCards.Count; i++)
            {
                names[i] = creditCards[i].TerminalName;
            }
            return names;
        }

        public bool EFTTerminalPresent
        {
            get
            {
                return creditCards.Count > 0;
            }
        }

        public bool PayAtTableTerminalPresent
        {
            get
            {
                return payAtTable.Count > 0;
            }
        }

        /// <summary>
        /// Terminals are closed and dropped. Re-added ones get indexes from 0 again, so earlier
        /// TerminalIndex values no longer apply.
        /// </summary>
        public void RemoveEFTTerminals()
        {
            for (int i = 0; i < creditCards.Count; i++)
            {
                creditCards[i].Close();
            }
            creditCards.Clear();
            for (int i = 0; i < payAtTable.Count; i++)
            {
                payAtTable[i].Close();
            }
            payAtTable.Clear();
        }

        /// <summary>
        /// Result of manual card entry. IsError is true when the operator cancels or leaves the
        /// card number empty.
        /// </summary>
        public class EFTManualCreditCardData
        {
            public string CardNumber;
            public DateTime ExpiryDate;
            
            /// <summary>
            /// Example: an expiry of 31 May 2026 gives 0526, 310526, 2605 and 260531.
            /// </summary>
            public string   ExpiryDateMMYY      { get { return ExpiryDate.ToString("MMyy"); } }
            public string   ExpiryDateDDMMYY    { get { return ExpiryDate.ToString("ddMMyy"); } }
            public string   ExpiryDateYYMM      { get { return ExpiryDate.ToString("yyMM"); } }
            public string   ExpiryDateYYMMDD    { get { return ExpiryDate.ToString("yyMMdd"); } }


            public string Cvc2;

            public bool IsError { get; set; }

            public EFTManualCreditCardData()
            {
                CardNumber = "";
                // MinValue marks an expiry date that was not entered.
                ExpiryDate = DateTime.MinValue;
                Cvc2 = "";

                IsError = false;
            }
        }

        public bool OperatorLogin(DbOperator currentOperator)
        {
            if ( FiscalPrinter != null && TillData != null )
            { 
                string billHeader = TillData.BillHeader;
                if (billHeader == null)
                    billHeader = "";
                else if (billHeader.Trim() == "")
                    billHeader = "";

                // The fiscal day is opened only when both a fiscal printer and till data are
                // present. Otherwise login succeeds without one.
                return FiscalPrinter.OpenFiscalDay(currentOperator);
            }

            return true;
        }

        /// <summary>
        /// Every terminal receives the operator code in list order. An exception from one terminal
        /// stops the remaining logins.
        /// </summary>
        public void EFTLogin(string operatorCode)
        {
            foreach (ICreditCard creditCard in creditCards)
            {
                creditCard.Login(operatorCode);
            }
        }

        /// <summary>
        /// force is passed to each terminal unchanged, and there is no error handling between
        /// terminals.
        /// </summary>
        public void EFTLogout(bool force)
        {
            foreach (ICreditCard creditCard in creditCards)
            {
                creditCard.Logout(force);
            }
        }

        /// <summary>
        /// True if any terminal supports cashback. It does not say which one.
        /// </summary>
        public bool EFTCashbackSupported()
        {
            foreach (ICreditCard creditCard in creditCards)
            {
                if (creditCard.CashbackSupported)
                {
                    return true;
                }
            }
            return false;
        }

        public CreditCardAuthorization.AuthorizationResult
            EFTAuthorization(CreditCardAuthorization authData, bool voidTransaction)
        {
            // TerminalIndex is the position in creditCards that AddCreditCard stores in
            // ICreditCard.Index. Out-of-range indexes return OtherError instead of throwing.
            if (authData.TerminalIndex < 0 || authData.TerminalIndex >= creditCards.Count)
            {
                return CreditCardAuthorization.AuthorizationResult.NotOk;
            }
            // voidTransaction is forwarded to the chosen terminal, and its result is returned as
            // is.
            return creditCards[authData.TerminalIndex].Authorization(authData, voidTransaction);
        }

        /// <summary>
        /// Every terminal is asked to abort, even after one fails. The result is false if any abort
        /// failed.
        /// </summary>
        public bool AbortEFTAuthorization()
        {
            bool result = true;
            foreach (ICreditCard creditCard in creditCards)
            {
                if (!creditCard.AbortAuthorization())
                {
                    result = false;
                }
            }
            return result;
        }

        /// <summary>
        /// Uses the same index check as EFTAuthorization, but an invalid index gives false.
        /// </summary>
        public bool CommitEFTAuthorization(CreditCardAuthorization authData)
        {
            if (authData.TerminalIndex < 0 || authData.TerminalIndex >= creditCards.Count)
            {
                return false;
            }
            return creditCards[authData.TerminalIndex].CommitAuthorization(authData);
        }

        public bool RollbackEFTAuthorization(CreditCardAuthorization authData)
        {
            if (authData.TerminalIndex < 0 || authData.TerminalIndex >= creditCards.Count)
            {
                return false;
            }
            return creditCards[authData.TerminalIndex].RollbackAuthorization(authData);
        }

        /// <summary>
        /// End of day runs on each terminal in list order, with no error handling, so one exception
        /// stops the rest. EFTInitTerminal below follows the same rule.
        /// </summary>
        public void EFTEndOfDay()
        {
            foreach (ICreditCard terminal in creditCards)
            {
                terminal.EndOfDay();
            }
        }

        public void EFTInitTerminal()
        {
            foreach (ICreditCard terminal in creditCards)
            {
                terminal.InitTerminal();
            }
        }

        /// <summary>
        /// terminalId chooses the target by its runtime type: null, an int position or a string
        /// name. Any other type runs nothing and returns null.
        /// </summary>
        public object EFTExecuteCommand(object data, object terminalId)
        {
            object retVal = null;
            if (creditCards != null)
            {
                // Only terminals implementing ICreditCardExtended can run commands, and this list
                // keeps their registration order.
                List<ICreditCardExtended> ccEx = creditCards.OfType<ICreditCardExtended>().ToList();

                // A null terminalId sends the command to every extended terminal and returns null.
                // Per-terminal results are discarded.
                if (terminalId == null)
                {
                    foreach (ICreditCardExtended terminal in ccEx)
                    {
                        terminal.ExecuteCommand(data);
                    }
                }
                else if (terminalId is int)
                {
                    var terminalIndex = (int)terminalId;
                    // An int picks a terminal by position. A terminal that is not
                    // ICreditCardExtended yields null.
                    if (terminalIndex >= 0 && terminalIndex < creditCards.Count)
                        retVal = (creditCards[terminalIndex] as ICreditCardExtended)?.ExecuteCommand(data);
                }
                else if (terminalId is string)
                {
                    var terminalIP = terminalId as string;
                    foreach (ICreditCardExtended terminal in ccEx)
                    {
                        // A string is matched against TerminalName. When several match, every one
                        // runs the command and the last result is returned.
                        if (terminal.TerminalName == terminalIP)
                            retVal = terminal.ExecuteCommand(data);
                    }
                }
            }
            return retVal;
        }
        
        public List<object> DeviceExecuteCommand(object data, object deviceCode)
        {
            var retVal = new List<object>();

            if (deviceCode is string)
            {
                // The list is rebuilt on each call, so devices added since an earlier call are
                // included.
                var allDevicesToCheck = GetAllDevices();
                // Only devices implementing IDeviceExtended whose DeviceCode equals the given
                // string are run. Non-string codes return an empty list. Printers, scales and
                // other single-slot devices are not in GetAllDevices, so they are never reached
                // here.
                foreach (IDeviceExtended device in allDevicesToCheck.Where(d => typeof(IDeviceExtended).IsAssignableFrom(d.GetType()))
                                                                    .Select(o => o as IDeviceExtended)
                                                                    .Where(d => d.DeviceCode == deviceCode.ToString()).Distinct())
                    retVal.Add(device.ExecuteCommand(data));
            }
            // Results follow GetAllDevices order. Distinct uses the devices' default equality, so
            // an object reached through two lists normally runs only once.
            return retVal;
        }

        /// <summary>
        /// Luhn check. Starting from the digit left of the check digit and moving left, every other
        /// digit is doubled and its digits summed. The total times 9, mod 10, must equal the last
        /// digit. Example: 79927398713 gives a sum of 67; 67*9 = 603, and 603 mod 10 = 3 matches
        /// the check digit 3.
        /// </summary>
        public bool CheckCreditCardNumberValidityWithLuhnAlghorithm(string cardnumber)
        {
            bool ret = true;
            // Verification using the Luhn algorithm
            int[] Digit = cardnumber.ToCharArray().Select(ch => (int)char.GetNumericValue(ch)).ToArray();
            // A one-character input skips the loop with Sum 0, so it passes only when that
            // character is 0.
            int Size = Digit.Length;
            int Sum = 0;
            for (int I = 1; I <= Size - 1; I++)
            {
                int Q = Digit[Size - 1 - I];
                // A negative value means the character was not a digit, so the number is rejected.
                // The check digit itself is not range-tested here.
                if (Q >= 0)
                {
                    int T = (I % 2) == 1 ? Q * 2 : Q;
                    // This adds the digits of a doubled value. Example: 8 doubled is 16, giving 1
                    // + 6 = 7.
                    Sum += (T % 10) + (T / 10);
                }
                else
                { ret = false; break; }
            }
            // An empty string gives Size 0, and indexing Digit[-1] throws here.
            ret &= ((Sum * 9) % 10) == Digit[Size - 1];

            // A non-digit last character maps to -1, which the remainder from 0 to 9 never equals,
            // so such input is rejected.
            return ret;
        }

        /// <summary>
        /// Runs up to three keypad prompts in order: card number, expiry date, then the optional
        /// CVC2. A cancel at either of the first two ends with IsError set, while cancelling the
        /// CVC2 prompt only leaves Cvc2 empty.
        /// </summary>
        public EFTManualCreditCardData AskCreditCardNumToOperator(bool askCvc2 = false, string defaultCardnum = null, DateTime defaultExpiryDate = default(DateTime))
        {
            EFTManualCreditCardData ret = new EFTManualCreditCardData();
            KeypadParameters keypadParam = new KeypadParameters(Trl.T("Enter credit card\nnumber"), 30);

            KeypadResult keypadResult;
            // card number
            if (!string.IsNullOrEmpty(defaultCardnum))
                keypadParam.DefaultValue = defaultCardnum;

            // The loop repeats while the entered number fails the Luhn check. It ends only when a
            // valid number is entered, or when the keypad is cancelled or returns empty, which
            // sets IsError.
            do
            {
                if (NumericKeypad(keypadParam, out keypadResult))
                {
                    if (!string.IsNullOrEmpty(keypadResult.StringValue))
                    {
                        if (CheckCreditCardNumberValidityWithLuhnAlghorithm(keypadResult.StringValue))
                            ret.CardNumber = keypadResult.StringValue;
                        else
                            MsgError(Trl.T("Card Number is invalid"));
                    }
                    else
                        ret.IsError = true;
                }
                else
                    ret.IsError = true;
            }
            while (!ret.IsError && string.IsNullOrEmpty(ret.CardNumber));
            
            // expiration date
            if (!ret.IsError)
            {
                bool dateInvalid = false;
                KeypadParameters keypadParam2 = new KeypadParameters(Trl.T("Enter expiration date\n(mmyy format)"), 4);
                // The default is prefilled in the same MMyy form that ParseExact expects below.
                if (defaultExpiryDate != default(DateTime))
                    keypadParam2.DefaultValue = defaultExpiryDate.ToString("MMyy");
                do
                {
                    if (NumericKeypad(keypadParam2, out keypadResult))
                    {
                        try
                        {
                            // Input must be exactly four digits in MMyy form. Two-digit years are
                            // mapped by the invariant culture's calendar window.
                            ret.ExpiryDate = DateTime.ParseExact(keypadResult.StringValue, "MMyy", CultureInfo.InvariantCulture);
                            // The card is valid through the end of its expiry month. Example: 0526
                            // parses to the first of May 2026 and becomes 31 May 2026.
                            ret.ExpiryDate = ret.ExpiryDate.AddMonths(1).AddDays(-1); // end of month
                            // A cancel sets IsError and stops the loop. A valid date after a retry
                            // resets both flags.
                            ret.IsError = false;
                            dateInvalid = false;
                        }
                        catch
                        {
                            // An unparsable entry shows an error and asks again. The prompt keeps
                            // the same default on each retry.
                            MsgError(Trl.T("Date is invalid"));
                            dateInvalid = true;
                        }
                    }
                    else
                    {
                        // A cancel sets IsError, which also skips the CVC2 step. ExpiryDate stays
                        // at MinValue.
                        ret.IsError = true;
                        dateInvalid = false;
                    }
                }
                while (dateInvalid);
            }

            // cvc2
            if (!ret.IsError)
            {
                if (askCvc2)
                {
                    KeypadParameters keypadParam3 = new KeypadParameters(Trl.T("Enter cvc2\n"), 4);
                    // At this point Cvc2 is always the empty string set by the constructor, so
                    // this branch does not run.
                    if (!string.IsNullOrEmpty(ret.Cvc2))
                        keypadParam3.DefaultValue = "";

                    KeypadResult keypadResult2;
                    if (NumericKeypad(keypadParam3, out keypadResult2))
                    {
                        // Whatever is typed is taken as is, with no length or digit check here.
                        ret.Cvc2 = keypadResult2.StringValue;
                    }
                }
            }

            return ret;
        }

        /// <summary>
        /// Two-prompt variant marked obsolete. Unlike AskCreditCardNumToOperator, it does no Luhn
        /// check and asks for no CVC2, and it returns its results through the ref arguments.
        /// </summary>
        [Obsolete("Use  AskCreditCardNumToOperator  instead ")]
        public bool GetCreditCardNum(ref string cardNumber, ref DateTime expirationDate)
        {
            KeypadParameters keypadParam = new KeypadParameters(Trl.T("Enter credit card\nnumber"), 30);
            // The incoming cardNumber prefills the prompt, so a caller can offer a previous value.
            keypadParam.DefaultValue = cardNumber;
            KeypadResult keypadResult;
            // A cancel at the number prompt returns false without changing the ref arguments.
            if (!NumericKeypad(keypadParam, out keypadResult))
            {
                return false;
            }
            KeypadParameters keypadParam2 = new KeypadParameters(Trl.T("Enter expiration date\n(mmyy format)"), 4);
            if (expirationDate != DateTime.MinValue)
            {
                keypadParam2.DefaultValue = expirationDate.ToString("MMyy");
            }
            bool dateValueError;
            do
            {
                KeypadResult keypadResult2;
                if (!NumericKeypad(keypadParam2, out keypadResult2))
                {
                    return false;
                }
                try
                {
                    // IntValue is read as MMYY. Example: 526 gives year 2026 and month 5. A month
                    // of 0 or above 12 makes the constructor throw, and the operator is asked
                    // again.
                    var tmp = new DateTime(keypadResult2.IntValue % 100 + 2000, keypadResult2.IntValue / 100, 1);
                    tmp = tmp.AddMonths(1).AddDays(-1); // last day of month
                    // Years fall in 2000 to 2099 for non-negative input. Example: 0599 gives 31
                    // May 2099.
                    expirationDate = tmp;
                    // The card number is accepted only once a valid date follows. A cancel at the
                    // date prompt leaves both ref arguments unchanged.
                    cardNumber = keypadResult.StringValue;
                    dateValueError = false;
                }
                catch
                {
                    MsgError(Trl.T("Date is invalid"));
                    dateValueError = true;
                }
            }
            while (dateValueError);
            return true;
        }

        /// <summary>
        /// Returns the host's form unchanged. This class neither shows nor disposes it.
        /// </summary>
        public Form GetCreditCardAuthorizationForm(string message, bool allowBackground, bool allowAbort,
            EventHandler backgroundPressedEventHandler,
            EventHandler abortPressedEventHandler)
        {
            return CreateWaitForAuthorizationForm(message, allowBackground, allowAbort,
                backgroundPressedEventHandler,
                abortPressedEventHandler);
        }
        #endregion

        /// <summary>
        /// Appends without any duplicate check, so configuring the same section twice logs it
        /// twice.
        /// </summary>
        private void AddPeripheralLogEntry(PeripheralLogEntry entry)
        {
            peripheralsLog.Add(entry);
        }
        /// <summary>
        /// Entries are written in the order the devices were added. Devices added directly through
        /// the object overloads are not logged.
        /// </summary>
        public void GetPeripheralsLog(XmlConfigurationLog xmlLog)
        {
            // Each entry becomes one line in the "2.Devices" group, carrying the role, the name
            // and the settings text.
            foreach (var logEntry in peripheralsLog)
                xmlLog.LogConfigurationLine("2.Devices", logEntry.Type, logEntry.Name, logEntry.AdditionalInfo);
        }

        /// <summary>
        /// Initializes the device plugin.
        /// </summary>
        /// <param name="assemblyFileName">Name of the assembly file.</param>
        /// <param name="deviceType">Type of the device.</param>
        /// <param name="param">The parameter.</param>
        /// <returns></returns>
        /// <exception cref="System.ArgumentException">Could not instantiate any of the classes of type " + deviceType.FullName + 
        /// " contained in the assembly " + assemblyFileName +
        /// @"
        /// (or the assembly does not contain any such class)</exception>
        public object InitializeDevicePlugin(string assemblyFileName, Type deviceType, ref IniValue param)
        {
            // Holds the parameter copy that was handed to the last class tried; it is written back
            // to the caller's param at the end, so the caller sees whatever that constructor
            // changed.
            IniValue currentParam = null;
            object retObj = null;
            // GetFullPath resolves a relative name against the process's current directory, not
            // against this assembly's folder.
            assemblyFileName = Path.GetFullPath(assemblyFileName);

            // A missing or invalid file throws here, before any class is tried. Callers report it
            // through their catch blocks.
            var deviceAssembly = Assembly.LoadFile(assemblyFileName);
            // Every public class in the assembly that implements deviceType is tried in type
            // order. The first one that constructs and is accepted by IMultiDevice.CanInstantiate
            // (or does not implement IMultiDevice) wins.
            foreach (Type type in deviceAssembly.GetTypes())
            {
                if (type.IsPublic && type.IsClass && deviceType.IsAssignableFrom(type))
                {
                    // Each candidate gets a fresh copy of param. A constructor that rejects or
                    // changes its copy does not spoil the settings seen by the next candidate.
                    currentParam = param.GetACopy();
                    // A second, separate copy goes to CanInstantiate, so it judges the settings as
                    // configured, not as the constructor left them.
                    IniValue canInstantiateParam = param.GetACopy();
                    try
                    {
                        // This line is written before construction, so it also appears for classes
                        // whose constructor then fails.
                        Trace.Log("Device Plugin {0} loaded (version {1}), Class {2} instantiated", assemblyFileName, deviceAssembly.GetName().Version, type.FullName);
                        // The plugin class must have a public constructor taking (DevManager,
                        // IniValue). Any other shape makes CreateInstance throw; that is logged
                        // and leaves retObj null.
                        retObj = Activator.CreateInstance(type, this, currentParam);
                        // A translation dictionary beside the plugin, with the same name and a
                        // .dic extension, is loaded only after the instance has been built.
                        var dict = Path.ChangeExtension(assemblyFileName, ".dic");
                        if (File.Exists(dict))
                        {
                            // Dictionary loading is inside the try. A dictionary that fails to
                            // load is logged like a construction error, but retObj is already set,
                            // so the instance is kept.
                            Trl.LoadDictionary(dict);
                            Trace.Log(@"Custom dictionary {0} loaded", dict);
                        }
                    }
                    catch (Exception ex)
                    {
                        // Exceptions are only logged. The test after the catch decides whether the
                        // search stops.
                        Trace.LogException(ex);
                    }
                    // A failed construction leaves retObj null, and null is not IMultiDevice, so
                    // this test passes and the loop stops at the first failing class. The null
                    // result then reaches the ArgumentException below.
                    if ((retObj is IMultiDevice) == false || ((IMultiDevice)retObj).CanInstantiate(canInstantiateParam))
                    {
                        break;
                    }
                    // The instance refused the settings through CanInstantiate. It is dropped and
                    // the search goes on with the next matching class.
                    retObj = null;
                }
            }
            // Reached when no class matched or the selected one failed or refused. Callers' catch
            // blocks turn this into param.ErrorDescription.
            if (retObj == null)
            {
                throw new System.ArgumentException("Could not instantiate any of the classes of type " + deviceType.FullName +
                    " contained in the assembly " + assemblyFileName +
                    "\r\n(or the assembly does not contain any such class)");
            }
            // The ref parameter is replaced only on success, because the throw above exits before
            // this line.
            param = currentParam;
            return retObj;
        }

        /// <summary>
        /// Both are raised from timer threads, not the UI thread, so Windows Forms subscribers must
        /// marshal back to their own thread before touching controls.
        /// </summary>
        public event Action<int, int> OnBatteryLevelChange;
        public event Action<int> OnWifiLevelChange;

        /// <summary>
        /// Reads from one chosen device. deviceName is compared with PrinterName exactly, case
        /// included.
        /// </summary>
        public ChequeData ReadChequeInDevice(string deviceName = null)
        {
            Trace.Trc("ReadChequeInDevice");
            ChequeData chequeData = null;

            // Any printer role that can read cheques is a candidate, in this order: printer, slip,
            // fiscal, ticket. The same object can appear more than once if it fills several roles.
            List<IChequeReader> chequeReaders =
                new List<IChequeReader>
                    {
                        (Printer as IChequeReader),
                        (SlipPrinter as IChequeReader),
                        (FiscalPrinter as IChequeReader),
                        (TicketPrinter as IChequeReader)
                    }
                    .Where(p => p != null)
                    .ToList();

            IChequeReader chequeReader = null;
            if (chequeReaders.Count > 0)
            {
                Trace.Trc("ReadChequeInDevice" + string.Format(" found {0} devices", chequeReaders.Count));
                if (string.IsNullOrEmpty(deviceName))
                {
                    chequeReader = chequeReaders[0];
                }
                else
                {
                    // An unknown device name falls back to the first candidate instead of failing.
                    chequeReader = chequeReaders.FirstOrDefault(p => p.PrinterName == deviceName) ?? chequeReaders[0];
                }
            }
            if (chequeReader != null)
            {
                try
                {
                    Trace.Trc("ReadChequeInDevice" + " calling device's ReadCheque");
                    // Read errors are logged and return null, as does having no capable device.
                    chequeData = chequeReader.ReadCheque();
                }
                catch (Exception ex)
                {
                    Trace.LogException(ex, "Error while reading cheque from printer", false);
                }
            }
            return chequeData;
        }

        public int CurrentBatteryLevel
        {
            get
            {
                // BatteryLifePercent is a fraction from 0 to 1, so 0.42 becomes 42. With no
                // battery Windows reports an unknown value, which converts to a large number.
                try
                {
                    // Convert.ToInt32 rounds rather than truncates. Example: 0.996 gives 100, not
                    // 99.
                    return Convert.ToInt32(System.Windows.Forms.SystemInformation.PowerStatus.BatteryLifePercent * 100);
                }
                catch (NotImplementedException)
                {
                    // Mono has no power status: read as Windows' unknown level (255%).
                    return 255;
                }
            }
        }

        public int CurrentWifiLevel
        {
            get
            {
                int wifiLevel = 0;

                Trace.TrcFull("Getting wireless signal info");
                // Queries the first wifi interface only. 0 is returned when there is no connection
                // or when the query reports an error.
                var wifiNode = WlanInfo.GetWifiCurrentConnectionActiveNodeInfo(0);

                if (wifiNode != null)
                {
                    // A query error is only traced. The level stays 0, which CheckRadioLevel
                    // treats like any other reading.
                    if (wifiNode.Error != null)
                    {
                        Trace.TrcFull(wifiNode.Error);
                    }
                    else
                    {
                        wifiLevel = (int)wifiNode.Signal;
                        Trace.TrcFull("Wireless signal:{0}", wifiLevel);
                    }
                }
                return wifiLevel;
            }
        }

        /// <summary>
        /// Runs on a thread-pool thread once a minute. It takes no lock, so a slow reading could
        /// overlap the next tick. The limit passed to the event is always 0 here.
        /// </summary>
        void CheckBatteryLevel(object state)
        {
            int currentBatteryLevel = CurrentBatteryLevel;
            // The event fires only when the level changes. The first reading always fires because
            // lastBatteryLevel starts at -1.
            if (currentBatteryLevel != lastBatteryLevel)
            {
                lastBatteryLevel = currentBatteryLevel;
                Trace.Trc("Battery level: {0}%", currentBatteryLevel);
                OnBatteryLevelChange?.Invoke(currentBatteryLevel, 0);
            }
        }

        void CheckRadioLevel(object state)
        {
            // The wifi query can take longer than the 15 s period. Overlapping timer ticks are
            // skipped instead of queued.
            if(Monitor.TryEnter(checkRadioLevelsLocker))
            {

                try
                {
                    int currentWifilLevel = CurrentWifiLevel;
                    if (currentWifilLevel != lastWifiLevel)
                    {
                        lastWifiLevel = currentWifilLevel;
                        Trace.Trc("Wifi level: {0}%", currentWifilLevel);
                        // Handlers run while the lock is still held, so a slow handler makes the
                        // following ticks skip.
                        OnWifiLevelChange?.Invoke(currentWifilLevel);
                    }
                }
                finally
                {
                    Monitor.Exit(checkRadioLevelsLocker);
                }
            }
        }

        public bool EnableWLAN()
        {
            return true;
        }

        public bool DisableWLAN()
        {
            return true;
        }

        /// <summary>
        /// Warnings repeat, starting after timerStartSeconds and then every timerPeriodSeconds.
        /// Each shows for messagePersistanceMilliseconds.
        /// </summary>
        public void StartRepeatedMessage(string message, int timerStartSeconds = 10, 
            int timerPeriodSeconds = 30, 
            int messagePersistanceMilliseconds = 3500)
        {
            // MsgWarning has optional parameters, so a lambda adapts it to a one-argument callback
            // with default timeout and status. WarningInformation and WarningClose already fit and
            // are passed as method groups.
            RepeatedMessage.StartRepeatedMessage(message,
                m => MsgWarning(m),
                WarningInformation,
                WarningClose,
                timerStartSeconds,
                timerPeriodSeconds,
                messagePersistanceMilliseconds);
        }

        /// <summary>
        /// These events are raised only by the internal health methods below, which device classes
        /// in this assembly can call.
        /// </summary>
        public event DevicesHealthHandler OnDevicesHealth;
        public event ForceHealthCheckHandler OnForceHealthCheck;
        public event DeviceHealthToCheckHandler OnDeviceHealthToCheck;

        /// <summary>
        /// Wraps one status in a list. CallMessageBox calls it before showing a device error.
        /// </summary>
        internal void DeviceHealth(DeviceHealthStatus health)
        {
            DevicesHealth(new List<DeviceHealthStatus> { health });
        }

        internal void DevicesHealth(IEnumerable<DeviceHealthStatus> healths)
        {

            foreach (var health in healths)
            {
                // A null entry in healths makes .Value throw, so callers must not pass nulls.
                string logmsg = $"DeviceHealth {health?.Device.DeviceName}: {(int)(health?.StatusCode).Value} {health?.StatusCode}";
                // A status of type Unknown keeps the original code and description out of the log
                // line.
                if (health?.StatusType != DeviceHealthStatusType.Unknown)
                {
                    if (!string.IsNullOrEmpty(health.OriginalDescription) || !string.IsNullOrEmpty(health.OriginalCode))
                    {
                        logmsg += " - " + health.OriginalCode + " " + health.OriginalDescription;
                    }
                }
                // Each status is traced on its own line before subscribers are told about the
                // whole batch.
                Trace.Trc(logmsg);
            }

            // Subscribers receive the same enumerable that was logged. A lazy sequence is
            // evaluated again.
            OnDevicesHealth?.Invoke(healths);
            return;
        }

        internal bool ForceHealthCheck()
        {
            bool IsForced = false;
            // Subscribers set the ref flag. With no subscriber the result is false.
            OnForceHealthCheck?.Invoke(ref IsForced);
            return IsForced;
        }
        /// <summary>
        /// Passes the list through unchanged. Subscribers receive the same List object and can read
        /// or modify it.
        /// </summary>
        internal void DeviceHealthToCheck(List<KeyValuePair<DeviceHealthType, IDeviceHealth>> devices)
        {
            OnDeviceHealthToCheck?.Invoke(devices);
            return;
        }

        /// <summary>
        /// Maps three device interfaces and two health-source classes to the categories reported in
        /// health data.
        /// </summary>
        Dictionary<Type, DeviceHealthType> _knownDeviceHealthTypes = new Dictionary<Type, DeviceHealthType>
        {
                {typeof(IPrinter),                      DeviceHealthType.Printer},
                {typeof(IFiscalPrinter),                DeviceHealthType.FiscalPrinter},
                {typeof(ICreditCard),                   DeviceHealthType.EFT},
                {typeof(IDrawer),                       DeviceHealthType.Drawer},
                {typeof(DbConnectionHealth),            DeviceHealthType.DbConnection},
                {typeof(Peer2PeerHealth),               DeviceHealthType.Peer2Peer}
        };

        /// <summary>
        /// Returns Unknown for types that match no key. The argument must not be null, because
        /// GetType is called on it.
        /// </summary>
        public DeviceHealthType GetKnownDeviceHealthType(IDeviceHealth deviceHealth)
        {
            var deviceType = deviceHealth.GetType();
            // The first key in dictionary order that the device type implements wins. A class
            // implementing both IPrinter and IFiscalPrinter is therefore classed as a printer,
            // because IPrinter is listed first.
            var knownType = _knownDeviceHealthTypes.Keys.FirstOrDefault(k => k.IsAssignableFrom(deviceType));
            if (knownType != null) return _knownDeviceHealthTypes[knownType];
            return DeviceHealthType.Unknown;
        }
    }
}
