/*
 * Connects the local database class to many repository interfaces and adds licence checking. Each
 * explicit interface member forwards to an existing lookup: the in-memory cache, a typed getter,
 * or a scalar query on a table's code column. Licence information and licence data are read from
 * the central server while the database manager reports online. They are read from the local
 * database when it is offline or the server call returns nothing. A failed server call switches
 * the manager offline before the local read runs. CheckLicenseValidity combines the cached licence
 * information with the current till to produce a numeric result and the list of modules active for
 * that till.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Threading;
using System.Data;
using System.IO;
using WebCompression = QUAVORIX.Compression;
using System.Text.RegularExpressions;
using QUAVORIX.Serialization;
using QUAVORIX.FrontEnd.BusinessLogic;
using QUAVORIX.FrontEnd.BusinessLogic.Adapters.Repositories;
using QUAVORIX.FrontEnd.BusinessLogic.Managers.DatabaseManager;
using QUAVORIX.FrontEnd.BusinessLogic.Managers.P2PManager;
using QUAVORIX.FrontEnd.BusinessLogic.Managers.MsgBoxManager;
using QUAVORIX.FrontEnd.BusinessLogic.Managers.JournalManager;
using QUAVORIX.FrontEnd.UserInterface.Interfaces;
using QUAVORIX.Utilities;
using QUAVORIX.DbHelper;
using QUAVORIX.Core.Debug;
using QUAVORIX.FrontEnd.Server;
using QUAVORIX.FrontEnd.Server.Licensing;
using QUAVORIX.Core.CommonLogic.Licensing;
using QUAVORIX.Core.DataClasses;
using QUAVORIX.FrontEnd.Devices.SharedInterfaces;

namespace QUAVORIX.FrontEnd.LocalDatabase
{
    public partial class LocalDB : IDisposable, BusinessLogic.Adapters.Repositories.IArticleRepository, BusinessLogic.Adapters.Repositories.IDiscountRepository, BusinessLogic.Adapters.Repositories.IPaymentRepository, BusinessLogic.Adapters.Repositories.IPricelevelRepository, BusinessLogic.Adapters.Repositories.IPriceRepository, BusinessLogic.Adapters.Repositories.IShopRepository, BusinessLogic.Adapters.Repositories.IVisibilityRepository, BusinessLogic.Adapters.Repositories.ICustomerRepository, BusinessLogic.Adapters.Repositories.ICurrencyRepository, BusinessLogic.Adapters.Repositories.IVoucherRepository, BusinessLogic.Adapters.Repositories.IDigitalPaymentRepository, BusinessLogic.Adapters.Repositories.ICreditCardRepository, BusinessLogic.Adapters.Repositories.IOperatorsRepository, BusinessLogic.Adapters.Repositories.ICausalRepository
    {
        IAsyncResult getLicenseValidityResult;
        int licenseValidityResult;

        private readonly Regex _traceDatePartRegex;
        private readonly Regex _traceNotInitializedDatePartRegex;
        private StreamWriter _traceFile;
        public bool EnableTableMovementProductionCenterPrint;
        private SortedSet<string> lastLanguagesUsed;
        private int AutomaticSnapshotRetryMinutes;
        public bool KeySuspendedTransactionsByTablePresent;
        private XmlSigner _transSigner;
        public readonly string DbTransactionsDir;
        public readonly string TransactionsDir;
        public readonly string OfflineTransactionsDir;
        private readonly string _operatorTableGroupsDir;
        private readonly string _presenceOperationsDir;
        private readonly string _auditLogDir;
        private readonly string _auditLogBaseDir;
        private readonly string _drinkDispenserErrorsDir;
        private readonly string _complexRecordsDir;
        private readonly string _updateComplexRecordsDir;
        private readonly string _pluginMasterDetailDir;
        private readonly string _pluginMasterDetailDBSubDir;
        private readonly string _pluginMasterDetailToSendSubDir;
        public readonly string FileRepositoryDir;
        private Dictionary<int, DbDiscount> cachedDiscounts;
        private string copyTransactionPath;
        private bool networkAvailable;
        public bool MSPStopped;
        private DateTime _shiftsFileTimeLastModification;
        public readonly object ShiftsLock;
        public LocalDbCache DbCache;
        private RemoteDataAccess _centralDbAccess;
        private LocalDbDataAccess _localDbAccess;
        private DateTime _transactionSigningRequiredCheckedOnCentralDB;
        private readonly System.Threading.Timer maintenanceTimer;
        private readonly System.Threading.Timer networkStatusTimer;
        private const int transactionTransmissionTimeout = 20;
        private const int offlineFilesSearchInterval = 10;
        private const int queuedFunctionsInterval = 120;
        private bool useAlphaTableCodes;
        private int[] visibilityArray;
        private int fullVisibilityCriteriaID;
        private int _tillsEnabledCount;
        private bool showCurrencyOnSellingList;
        private DbItemFont[] itemFonts;
        private DbItemColumns[] itemColumns;
        private DbSecurityParameters securityParameters;
        private DbShopDrawerWarnings[] shopDrawerWarnings;
        private DbPricelevel defaultPricelevel;
        private DbPricelevel lastPricelevelCache;
        private DbPricelevel[] valueOfPricelevels;
        private bool? valueOfTaxExcluded;
        private DbBarcode[] wildcardBarcodes;
        private DbMenuBarcode[] wildcardMenuBarcodes;
        private DbPromotionBarcode[] wildcardPromotionBarcodes;
        public DbPricelevelConversion[] PricelevelConversions;
        public DbShopPricelevelConversion[] ShopPricelevelConversions;
        public DbSubsidyConversion[] SubsidyConversions;
        public DbBadgeDecode[] BadgeDecodes;
        private DbCustomer[] jollyCustomers;
        public DbSchedulableTillTask[] ScheduledTasks;
        public DbEventDrivenTillTask[] EventDrivenTasks;
        private List<DbCurrency> _availableCurrencies;
        public bool CurrenciesUseSecondDrawer;
        public DbCardPricelevelConversion[] CardPricelevelConversions;
        public DbVat[] Vats;
        public DbManualTax[] ManualTaxes;
        public DbTaxOverride[] TaxOverrides;
        public DbVatModification[] VatModifications;
        private DbArticleConversion[] articleConversions;
        private DbPlaceholderConversion[] placeholderConversions;
        private readonly SortedDictionary<int, bool> articleIsAdditionCache;
        private DbTillTemplate[] tillTemplates;
        private DbTillTemplateScheduling[] tillTemplateSchedulings;
        public bool MultiLanguageActive;
        public int MainMultilanguageLanguageID;
        private DbProductionCenter[] productionCenters;
        private bool productionCentersUseCounters;
        private DbTillProductionCenterOverride[] tillProductionCenterOverrides;
        private bool articleVatOverridesPresent;
        private DbHallProductionCenterOverride[] hallProductionCenterOverrides;
        private DbSharedPrinter[] extraPrinters;
        private DbSharedPrinter[] extraFiscalPrinters;
        private DbTillPrinterBitmap[] tillPrinterBitmaps;
        internal DbTable[] RestaurantTables;
        public LocalCounters Counters;
        internal OfflineSubsidyValuesManager OSM;
        public int ScaleTareScanTimeout;
        internal readonly BLogic BL;
        private readonly IConfigurationRepository _configurationRespository;
        private readonly IPluginSetRepository _pluginSetRepository;
        private readonly IAbcRepository _abcRepository;
        private const int PartialDbTimeoutMs = 5000;
        private readonly Func<Transaction> _funcGetTransaction;
        private IDatabaseManager _dbm;
        private IP2PManager _p2pm;
        private IMsgBoxManager _mbm;
        private IJournalManager _jm;
        private DateTime _lastMaintenanceStack;
        private DateTime _lastCheckNetworkStack;
        private DateTime _lastAliveMessage;
        private string lastMaintenanceAdd;
        private string lastMaintenanceRemove;
        private string lastCheckNetworkAdd;
        private string lastCheckNetworkRemove;
        public bool P2PRestarted;
        private bool shiftSyncronized;
        private const int MaintenanceTimerDueTimeMs = 10000;
        private const int MaintenanceTimerPeriodMs = 1000;
        public int NetworkCheckTimerPeriodMs;
        private DateTime _lastTraceTillShopConfiguration;
        private bool? _lastTraceOnline;
        public bool DontSyncDateTime;
        private DateTime maintenanceStart;
        private DateTime checkNetworkStart;
        private DateTime lastCheckNetworkProcedure;
        private bool despoolJob;
        private DateTime nextMaintenanceDatasetCheck;
        private ProviderType? _serverProviderType;
        private DateTime _lastBookkeepingDateForRefreshConfiguration;
        private int lastTillTemplateID;
        private int lastLayerNumber;
        private object execFunctionsLock;
        private DateTime lastExecution;
        public bool OfflineTransactionsChecked;
        private object supportDataLock;
        private bool sendofflineInProgress;
        private Dictionary<string, string> duplicatedCustomersCardnum;
        private readonly object _cacheObjectsLock;
        private readonly Dictionary<string, bool> tablesExistence;
        private readonly ConcurrentDictionary<string, bool> fieldsExistence;
        private List<LoggedInOperator> activeOperators;
        private readonly int mainThreadID;
        public Action AfterLoadConfiguration;
        private bool _exceptionReleved;
        private int _exceptionCounter;
        public TouchkeyboardLayoutData AlphanumericKeyboardLayout;
        public const string FakePromotionGroupCode = "***fakegroup***";
        private PromoItemsComplexFilterHelper _promoItemComplexFiltersHelper;
        protected BarcodeConfigurationBase<WeightBarcodeCfg> barcodeConfigurationWeight;
        protected BarcodeConfigurationBase<PriceBarcodeCfg> barcodeConfigurationPrice;
        private Dictionary<string, List<DbTillAbcArea>> _abcAreaCache;
        private Dictionary<int, List<DbMenuItem>> _menuItemsInMemory;
        private List<string> _signatureErrorsTrnIDList;
        private DateTime _signatureErrorLastMessage;
        private static Exception asyncSaveWithdrawalTransException;
        public List<int> DeleteLocalShiftsTillIds;
        private int? cachedValueClosedShiftMaxDays;
        private readonly Dictionary<int, TransactionListElement> lastLocalTransactionsByOperatorId;
        private readonly object lockLocalTransactions;
        private int[] operatorIds;
        private object _lockTickGeneration;
        private long lastActivityTick;
        private long lastAuditTick;
        public List<PrintJob> printJobs;
        private bool DespoolJobsInProgress;

        /// <summary>
        /// The interface takes a matching mode, but the internal search takes an integer search
        /// type in which barcode matching is added as an offset of 10. For example, a mode with
        /// value 2 becomes type 12 when includeBarcode is true. The third argument is passed as
        /// false, and the out flag returned by the internal search is discarded.
        /// </summary>
        IEnumerable<DbArticle> IArticleRepository.GetArticlesByDescription(string description, StringMatchingMode searchMode, bool includeBarcode)
        {
            int searchType = (int)searchMode;
            if (includeBarcode)
                searchType += 10;
            return GetArticlesByDescription(description, searchType, false, out bool _);
        }

        /// <summary>
        /// When no visibility is requested and the code matches exactly one article, that article
        /// is returned whatever its visibility criterion. Otherwise the first article whose
        /// VisibilityCriteriaID equals visibilityID is returned, or null if none does. So with
        /// visibilityID 0 and several matches, only an article with criterion 0 qualifies.
        /// </summary>
        DbArticle IArticleRepository.GetByCode(string code, int visibilityID = 0)
        {
            DbArticle[] articles = GetArticlesByCode(code);
            if (visibilityID == 0 && articles.Length == 1)
                return articles.FirstOrDefault();

            return articles.FirstOrDefault(i => i.VisibilityCriteriaID == visibilityID);
        }

        /// <summary>
        /// The barcode is marked as manual input before resolving. A barcode that resolves to a
        /// menu yields null, so callers of this interface only ever receive article codes.
        /// </summary>
        string IArticleRepository.GetCodeByBarcode(string barcode)
        {
            BarcodeInfo barcodeInfo = new BarcodeInfo(barcode) { ManualInput = true };
            string code = GetArticleMenuCodeByBarcode(barcodeInfo, out bool isMenu);
            if (isMenu)
                return null;
            return code;
        }

        DbShop IShopRepository.Current
        {
            get { return Shop; }
        }

        DbShop IShopRepository.GetByCode(string code)
        {
            return GetShopByCode(code);
        }

        /// <summary>
        /// The price list is chosen from the owner item's price level and the till's shop, with
        /// shop 0 when no till is loaded. The reference date is the transaction's bookkeeping date
        /// when the system parameter PriceChangeByBookkeepingDate is set. Otherwise it is the date
        /// part of the transaction date. The transaction must therefore be non-null.
        /// </summary>
        DbPrice[] IPriceRepository.GetPricesByArticleId(DbArticle article, TransItem owner, Transaction transaction)
        {
            return BL.DB.GetPricesByArticleID(article.ID, BL.DB.GetItemPricelevel(owner), BL.DB.Till?.ShopId ?? 0, BL.DB.SystemParameters.PriceChangeByBookkeepingDate ? transaction.BookkeepingDate : transaction.GetTransDate(BL).Date);
        }

        IEnumerable<DbPayment> IPaymentRepository.GetAll()
        {
            return GetPayments();
        }

        DbPayment IPaymentRepository.GetByID(int id)
        {
            return GetPaymentByID(id);
        }

        DbPayment IPaymentRepository.GetByCode(string code)
        {
            // Unlike the other payment lookups, a lookup by code is served from the in-memory
            // DbCache rather than by a query.
            return DbCache.GetItemByCode<DbPayment>(code);
        }

        /// <summary>
        /// The code is quoted with SqlHelper.Quote before being placed in the query. A missing row
        /// or an unconvertible value resolves to 0 through SafeConvert's default, so 0 means "not
        /// found" to callers.
        /// </summary>
        int IPaymentRepository.ResolveId(string code)
        {
            return SafeConvert.ToInt32(ExecuteScalar("SELECT id FROM payments WHERE code = " + SqlHelper.Quote(code)), 0);
        }

        IEnumerable<DbCurrency> ICurrencyRepository.GetAll()
        {
            return GetCurrencies();
        }

        DbCurrency ICurrencyRepository.GetByID(int id)
        {
            return GetCurrencyByID(id);
        }

        /// <summary>
        /// A lookup by code takes two steps: the code is first resolved to an id, then the object
        /// is fetched by that id. The same two-step pattern is used for digital payments and
        /// vouchers below.
        /// </summary>
        DbCurrency ICurrencyRepository.GetByCode(string code)
        {
            int id = GetCurrencyIdByCode(code);
            return GetCurrencyByID(id);
        }

        int ICurrencyRepository.ResolveId(string code)
        {
            return GetCurrencyIdByCode(code);
        }

        IEnumerable<DbDigitalPayment> IDigitalPaymentRepository.GetAll()
        {
            return GetDigitalPayments(-1);
        }

        DbDigitalPayment IDigitalPaymentRepository.GetByID(int id)
        {
            return GetDigitalPaymentByID(id);
        }

        DbDigitalPayment IDigitalPaymentRepository.GetByCode(string code)
        {
            int id = GetDigitalPaymentIdByCode(code);
            return GetDigitalPaymentByID(id);
        }

        int IDigitalPaymentRepository.ResolveId(string code)
        {
            return GetDigitalPaymentIdByCode(code);
        }

        IEnumerable<DbVoucher> IVoucherRepository.GetAll()
        {
            return GetVouchers(false, -1);
        }

        DbVoucher IVoucherRepository.GetByID(int id)
        {
            return GetVoucherByID(id);
        }

        DbVoucher IVoucherRepository.GetByCode(string code)
        {
            int id = GetVoucherIdByCode(code);
            return GetVoucherByID(id);
        }

        int IVoucherRepository.ResolveId(string code)
        {
            return GetVoucherIdByCode(code);
        }

        DbVisibilityCriterium IVisibilityRepository.GetByCode(string code)
        {
            // The query result is mapped directly to a DbVisibilityCriterium. The false argument
            // is passed through to SelectObject as it stands.
            return this.SelectObject<DbVisibilityCriterium>("SELECT * FROM visibility_criteria WHERE code = " + SqlHelper.Quote(code), false);
        }

        int IVisibilityRepository.ResolveId(string code)
        {
            // Like the other code-to-id resolvers that query directly, this returns 0 when no
            // visibility criterion has the given code.
            return SafeConvert.ToInt32(ExecuteScalar("SELECT id FROM visibility_criteria WHERE code = " + SqlHelper.Quote(code)), 0);
        }

        int IDiscountRepository.ResolveId(string code)
        {
            return SafeConvert.ToInt32(ExecuteScalar("SELECT id FROM discounts WHERE code = " + SqlHelper.Quote(code)), 0);
        }

        DbCustomer ICustomerRepository.GetByCardNum(string cardNum)
        {
            return GetCustomerByCardNum(cardNum, false);
        }

        IEnumerable<DbCodeDescription> ICustomerRepository.GetByDescription(string description, StringMatchingMode stringMatchingMode)
        {
            return GetCustomersByDescription(description, false, stringMatchingMode);
        }

        DbPricelevel IPricelevelRepository.GetByID(int id)
        {
            return GetPricelevelByID(id);
        }

        DbPricelevel IPricelevelRepository.GetByCode(string code)
        {
            return GetPricelevelByCode(code);
        }

        int IPricelevelRepository.ResolveId(string code)
        {
            // This follows the same quoting and 0-on-missing rule as the other direct id
            // resolvers.
            return SafeConvert.ToInt32(ExecuteScalar("SELECT id FROM pricelevels WHERE code = " + SqlHelper.Quote(code)), 0);
        }

        IEnumerable<DbCreditCard> ICreditCardRepository.GetAll(bool onlyManual)
        {
            return GetCreditCards(onlyManual);
        }

        DbCreditCard ICreditCardRepository.GetByID(int id)
        {
            return GetCreditCardByID(id);
        }

        DbCreditCard ICreditCardRepository.GetByCode(string code)
        {
            return GetCreditCardByCode(code);
        }

        int ICreditCardRepository.ResolveId(string code)
        {
            return GetCreditCardIdByCode(code);
        }

        IEnumerable<DbArticleCausal> ICausalRepository.GetArticleCausals(DbArticleCausal.Types? type)
        {
            return GetArticleCausals(type);
        }

        /// <summary>
        /// Gets the license validity.
        /// </summary>
        /// <returns>1 license expired
        /// 2 license invalid
        /// 3 till excluded
        /// 4 shop excluded
        /// 5 module excluded
        /// 10 license does not expire
        /// 14 license expiring
        /// 0 license ok -1 till communication error 18 license disabled</returns>
        public int CheckLicenseValidity(out List<string> activeModulesForTill, out string codeB)
        {
            activeModulesForTill = new List<string>();
            codeB = "";

            // Every one of these conditions must hold, otherwise -1 is returned without contacting
            // the server. A till must be loaded, it must not be of the Frontend type, the till
            // code must differ from the multi-till constant, and licence information must be
            // available. Reading LicenseInfo here may itself trigger a server or local-database
            // read.
            if (Till != null && Till.TillType != DbTill.Types.Frontend && _dbm.TillCode != DbAccessConstants.MultiTillAppMagicNumber && LicenseInfo != null)
            {
                try
                {
                    // This stays -1 if neither the server nor the local check produces a result,
                    // for example when offline with no local licence data.
                    int returnValue = -1;

                    bool serverCheckAvailable = false;
                    // The server check is tried first when online. Any exception is logged and
                    // switches the database manager offline, so later calls in this session go
                    // straight to the local check.
                    if (_dbm.Online)
                    {
                        try
                        {
                            returnValue = (int)_dbm.Server.CheckLicense2(_dbm.DbAlias, out CheckCurrentNumbers currentNumbers);
                            serverCheckAvailable = true;
                        }
                        catch (Exception e)
                        {
                            Trace.LogException(e, "Could not check license validity online, will try offline");
                            _dbm.GoOffline(BL, e);
                        }
                    }
                    // The local check only covers expiry, signature and the disabled flag. Results
                    // such as till, shop or module exclusion can only come from the server.
                    if (!serverCheckAvailable)
                    {
                        if (LicenseData != null)
                            returnValue = (int)CheckLicenseLocal(LicenseData);
                    }
                    
                    // A module is added at most once. A global module counts only when it is
                    // globally active. A non-global module is resolved by the first non-empty
                    // detail list in this order: till details, then shop details, then a positive
                    // ExtraNumber. If a module lists tills but not this one, it is not added even
                    // when its shop list would match, because the later branches are skipped. For
                    // example, a module with TillDetails for till 5 and ShopDetails for this
                    // till's shop is not active on till 7.
                    foreach (LicenseInfoModule module in LicenseInfo.ModuleDetails)
                    {
                        if (module.IsGlobal && module.GlobalActive)
                            activeModulesForTill.Add(module.ModuleID);
                        else if (!module.IsGlobal)
                        {
                            if (module.TillDetails != null && module.TillDetails.Count > 0)
                            {
                                foreach (LicenseInfoModuleTill moduleTill in module.TillDetails)
                                {
                                    if (moduleTill.TillID == Till.ID)
                                    {
                                        activeModulesForTill.Add(module.ModuleID);
                                        break;
                                    }
                                }
                            }
                            else if (module.ShopDetails != null && module.ShopDetails.Count > 0)
                            {
                                foreach (LicenseInfoModuleShop moduleShop in module.ShopDetails)
                                {
                                    if (moduleShop.ShopID == Till.ShopId)
                                    {
                                        activeModulesForTill.Add(module.ModuleID);
                                        break;
                                    }
                                }
                            }
                            else if (module.ExtraNumber > 0)
                                activeModulesForTill.Add(module.ModuleID);
                        }
                    }

                    // CodeB is set only on this path. Every -1 return leaves it as the empty
                    // string assigned above.
                    codeB = LicenseInfo.CodeB;

                    return returnValue;
                }
                catch (Exception ex)
                {
                    Trace.LogException(ex);
                    return -1;
                }
            }
            return -1;
        }



        private QUAVORIX.Core.CommonLogic.Licensing.CheckLicenseResult CheckLicenseLocal(LicenseData licenseData)
        {
            // The checks run in a fixed order, so an expired licence reports Expired even if its
            // signature is also invalid. The comparison is against today's date, so a licence
            // expiring today still passes this step.
            if (licenseData.LicenseExpiryDate < DateTime.Today)
                return CheckLicenseResult.Expired;

            if (!licenseData.CheckValidSignature())
                return CheckLicenseResult.Invalid;

            if (licenseData.LicenseDisabled)
                return CheckLicenseResult.LicenseDisabled;

            return CheckLicenseResult.Success;
        }

        /// <summary>
        /// Gets the license expiration date; without license info the next day is returned.
        /// </summary>
        /// <returns></returns>
        public DateTime GetLicenseExpiration()
        {
            // Without licence information, the returned date moves forward each day, so a caller
            // comparing it with today never sees it as expired.
            if (LicenseInfo == null)
                return DateTime.Now.Date.AddDays(1); //Lets give use a day grace.
            
            return LicenseInfo.ValidityDate;
        }

        /// <summary>
        /// True only when licence data is present and the licence is a productive one (not demo,
        /// internal or missing).
        /// </summary>
        public bool IsConventionReal()
        {
            // LicenseType may come from the local system parameters when the server is
            // unreachable, so this can be true while offline.
            return LicenseInfo != null && LicenseType == QUAVORIX.Core.CommonLogic.Licensing.LicenseTypes.Productive;
        }

        /// <summary>
        /// Gets the type of the license.
        /// </summary>
        /// <value>
        /// The type of the license.
        /// </value>
        public QUAVORIX.Core.CommonLogic.Licensing.LicenseTypes LicenseType
        {
            get
            {
                QUAVORIX.Core.CommonLogic.Licensing.LicenseTypes returnValue = default(QUAVORIX.Core.CommonLogic.Licensing.LicenseTypes);
                bool licenseTypeFound = false;

                // When online and no exception occurs, the type found is final. If LicenseInfo is
                // null, the default enum value is returned and the local system parameter is not
                // consulted.
                if (_dbm.Online)
                {
                    try
                    {
                        if (LicenseInfo != null)
                            returnValue = LicenseInfo.LicenseType;
                        licenseTypeFound = true;
                    }
                    catch
                    {
                        Trace.TrcFull("Could not check license type online");
                    }
                }
                if (!licenseTypeFound)
                {
                    try
                    {
                        // The check_mode column is checked before the query so that older local
                        // schemas without it fall back to the default type. Any failure is traced
                        // and also yields the default.
                        if (BL.DB.FieldExists("system_parameters", "check_mode"))
                        {
                            returnValue = (QUAVORIX.Core.CommonLogic.Licensing.LicenseTypes)SafeConvert.ToInt32(ExecuteScalar("select check_mode from system_parameters"));
                        }
                    }
                    catch
                    {
                        Trace.TrcFull("Check failed, the local DB is not present.");
                    }
                }
                return returnValue;
            }
        }

        /// <summary>
        /// This backing field is filled on first access. A non-null value is kept for the lifetime
        /// of this instance, while a null result is retried on every access.
        /// </summary>
        LicenseData _licenseData;
        public LicenseData LicenseData
        {
            get
            {
                if (_licenseData == null)
                {
                    _licenseData = GetLicenseData();
                }
                return _licenseData;
            }
        }


        /// <summary>
        /// This backing field, together with the date below, forms a per-day cache of the licence
        /// information.
        /// </summary>
        LicenseInfo _licenseInfo;
        DateTime _lastLicenseInfoDate;
        public LicenseInfo LicenseInfo
        {
            get
            {
                // The cached value is reloaded when it is missing or when BL.SystemTime has moved
                // to a new calendar date. A null result is therefore retried on every access, and
                // a day change picks up updated validity information.
                if (_licenseInfo == null || _lastLicenseInfoDate != BL.SystemTime.Date)
                {
                    _licenseInfo = GetLicenseInfo();
                    _lastLicenseInfoDate = BL.SystemTime.Date;
                }
                return _licenseInfo;
            }
        }


        protected LicenseData GetLicenseData()
        {
            LicenseData returnValue = null;
            // The server is used only when the manager is online and a server proxy exists. A
            // server exception switches the manager offline, and a null from the server also leads
            // to the local read.
            if (_dbm.Online && _dbm.Server != null)
            {
                try
                {
                    returnValue = _dbm.Server.GetLicenseData(_dbm.DbAlias);
                }
                catch (Exception e)
                {
                    Trace.LogException(e, "Could not get LicenseData from central db");
                    _dbm.GoOffline(BL, e);
                }
            }

            if (returnValue == null)
            {
                returnValue = GetLicenseDataFromLocal();
            }
            return returnValue;
        }

        private LicenseData GetLicenseDataFromLocal()
        {
            try
            {
                // Local licence data requires the table to exist, its license_data, signature and
                // global_expiry_date columns to be present, and at least one row. If any of these
                // is missing, null is returned instead of a partially built object.
                if (!TableExists("ad_license_info46"))
                    return null;

                DataTable dt = ExecuteDataTable("SELECT * FROM ad_license_info46");
                if (dt.Columns.IndexOf("license_data") < 0 || dt.Columns.IndexOf("signature") < 0 || dt.Columns.IndexOf("global_expiry_date") < 0 || dt.Rows.Count == 0)
                    return null;

                // The whole table is handed to the local helper, and CodeB and CodeC are set to
                // empty strings. Signature validation happens later in CheckLicenseLocal, not
                // here.
                return new LicenseData(new LicenseManagerLoggingHelper(), new LocalLicenseManagerHelper(_dbm.DbAlias, dt), "", "", "Oracle")
                {
                    CodeB = "",
                    CodeC = ""
                };
            }
            catch (Exception e)
            {
                Trace.LogException(e);
                return null;
            }
        }

        protected LicenseInfo GetLicenseInfo()
        {
            LicenseInfo returnValue = null;
            // This uses the same online-first pattern as GetLicenseData. A server failure switches
            // the manager offline, and a null or failed server result falls back to the local
            // read.
            if (_dbm.Online && _dbm.Server != null)
            {
                try
                {
                    returnValue = _dbm.Server.GetLicenseInfo2(_dbm.DbAlias);
                }
                catch (Exception e)
                {
                    Trace.LogException(e, "Could not get LicenseInfo from central db");
                    _dbm.GoOffline(BL, e);
                }
            }

            if (returnValue == null)
            {
                returnValue = GetLicenseInfoFromLocal();
            }
            return returnValue;
        }
    }
}
