/*
 * Holds the whole core settings tree as one object: a Source string, one options object per
 * single-instance section, and lists for sections that can occur several times, such as displays,
 * printers and plugins. Each section type derives from CoreOptionsBase and keeps its values in
 * Trackable<T> wrappers. Several properties carry IniParameterName attributes with alternative
 * spellings, but the class only declares them and reads nothing itself. Single sections are null
 * until assigned, while every list starts empty.
 */
using System.Collections.Generic;
using QUAVORIX.Core.Configuration.Ini.Internal;
using QUAVORIX.Core.Configuration.Options;
using QUAVORIX.Core.Configuration.Options.Base;

namespace QUAVORIX.Core.Configuration
{
    public class CoreConfiguration
    {
        /// <summary>
        /// nameof makes this the string "Core", so renaming the constant changes its value as well.
        /// </summary>
        public const string Core = nameof(Core);

        # region Properties

        /// <summary>
        /// The only plain string here rather than an options object, and nothing in this class
        /// assigns it.
        /// </summary>
        public string Source
        {
            get;
            set;
        }

        /// <summary>
        /// ServerOptions extends ValueOptions&lt;string&gt;, so this section carries a main Value
        /// plus its extra server fields.
        /// </summary>
        public ServerOptions Server { get; set; }

        /// <summary>
        /// Single-value sections wrap one Trackable value, so reading it needs both the section and
        /// its Value to be non-null.
        /// </summary>
        public ValueOptions<string> Till { get; set; }

        public ValueOptions<string> Shop { get; set; }

        public ConnectAndSendOptions ConnectAndSend { get; set; }

        public Peer2PeerOptions Peer2Peer { get; set; }

        public AutoUpdateOptions AutoUpdate { get; set; }

        public DbUpdateOptions DbUpdate { get; set; }

        public ConfigurationOptions Configuration { get; set; }

        public CopyTransactionOptions CopyTransaction { get; set; }

        public BackupPathOptions BackupPath { get; set; }

        public TraceOptions Trace { get; set; }

        public ScreenSizeOptions ScreenSize { get; set; }

        public DeviceOptions Device { get; set; }

        public ValueOptions<string> Language { get; set; }

        public ValueOptions<string> Dictionary { get; set; }

        public ValueOptions<bool> DontSyncDateTime { get; set; }

        public ValueOptions<bool> LicenseServerEnableConnection { get; set; }

        /// <summary>
        /// Tagged with both the underscored and the joined spelling; the same pairing recurs on
        /// several device sections below.
        /// </summary>
        [IniParameterName("Waiter_Key"), IniParameterName("WaiterKey")]
        public GenericDeviceOptions WaiterKey { get; set; }

        /// <summary>
        /// Only the underscored spelling is attached here, unlike WaiterKey, which lists both.
        /// </summary>
        [IniParameterName("Weight_Barcode")]
        public WeightBarcodeOptions WeightBarcode { get; set; }

        /// <summary>
        /// Carries no IniParameterName attribute, unlike its weight and tare neighbours.
        /// </summary>
        public PriceBarcodeOptions PriceBarcode { get; set; }

        [IniParameterName("Tare_Barcode")]
        public TareBarcodeOptions TareBarcode { get; set; }

        /// <summary>
        /// Scale, SwedishFiscalUnit and Pager share GenericDeviceOptions, whose only field is Type.
        /// </summary>
        public GenericDeviceOptions Scale { get; set; }

        [IniParameterName("Fiscal_Printer"), IniParameterName("FiscalPrinter")]
        public GenericDeviceOptions FiscalPrinter { get; set; }

        public GenericDeviceOptions SwedishFiscalUnit { get; set; }

        [IniParameterName("Coin_Dispenser"), IniParameterName("CoinDispenser")]
        public GenericDeviceOptions CoinDispenser { get; set; }

        [IniParameterName("Ticket_Printer"), IniParameterName("TicketPrinter")]
        public GenericDeviceOptions TicketPrinter { get; set; }

        public GenericDeviceOptions Pager { get; set; }

        public ValueOptions<int> DrawerWait { get; set; }

        public PrinterServerOptions PrinterServer { get; set; }

        [IniParameterName("Print_Settings"), IniParameterName("PrintSettings")]
        public PrintSettingsOptions PrintSettings { get; set; }

        public BatteryOptions Battery { get; set; }

        public WLANOptions WLAN { get; set; }

        public ValueOptions<bool> OnlineValidation { get; set; }

        public ConcentratorOptions Concentrator { get; set; }

        public BlogicOptions BLogic { get; set; }

        /// <summary>
        /// The attribute name is all lower case, unlike the property's casing.
        /// </summary>
        [IniParameterName("dontdisablemaintenance")]
        public ValueOptions<bool> DontDisableMaintenance { get; set; }

        /// <summary>
        /// Multi-instance sections start as empty lists rather than null, so callers can add or
        /// iterate without a null check. The attribute name is singular while the property is
        /// plural.
        /// </summary>
        [IniParameterName("Display")]
        public List<GenericDeviceOptions> Displays { get; set; } = new List<GenericDeviceOptions>();

        [IniParameterName("Barcode")]
        public List<GenericDeviceOptions> Barcodes { get; set; } = new List<GenericDeviceOptions>();

        [IniParameterName("Printer")]
        public List<GenericDeviceOptions> Printers { get; set; } = new List<GenericDeviceOptions>();

        [IniParameterName("Drawer")]
        public List<GenericDeviceOptions> Drawers { get; set; } = new List<GenericDeviceOptions>();

        [IniParameterName("CreditCard_Authorization"), IniParameterName("CreditCardAuthorization")]
        public List<GenericDeviceOptions> CreditCardAuthorizations { get; set; } = new List<GenericDeviceOptions>();

        [IniParameterName("Pay_At_Table"), IniParameterName("PayAtTable")]
        public List<GenericDeviceOptions> PayAtTables { get; set; } = new List<GenericDeviceOptions>();

        [IniParameterName("Note_Acceptor"), IniParameterName("NoteAcceptor")]
        public List<GenericDeviceOptions> NoteAcceptors { get; set; } = new List<GenericDeviceOptions>();

        [IniParameterName("Drink_Dispenser"), IniParameterName("DrinkDispenser")]
        public List<GenericDeviceOptions> DrinkDispensers { get; set; } = new List<GenericDeviceOptions>();

        public List<GenericDeviceOptions> MSR { get; set; } = new List<GenericDeviceOptions>();

        /// <summary>
        /// Plugins and ICore share PluginOptions, so each entry can expand semicolon-separated
        /// paths and assemblies.
        /// </summary>
        public List<PluginOptions> Plugins { get; set; } = new List<PluginOptions>();

        public List<PluginOptions> ICore { get; set; } = new List<PluginOptions>();

        /// <summary>
        /// Typed as the base class, so any CoreOptionsBase subclass can be stored here.
        /// </summary>
        public List<CoreOptionsBase> CustomOptions { get; set; } = new List<CoreOptionsBase>();
        #endregion
    }
}
