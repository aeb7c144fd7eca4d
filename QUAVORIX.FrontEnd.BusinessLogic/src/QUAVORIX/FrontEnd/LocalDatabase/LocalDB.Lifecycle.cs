/*
 * Sets up the local database object and collects the maintenance, export and pre-check routines it
 * runs around that data. The constructor takes its repositories and managers from BL.Services,
 * builds relative folder names and empty caches, and starts a network-check timer and a
 * maintenance timer; only then does it initialise the database manager and attach handlers to its
 * Loaded, LicenseInvalidated and ActivityLogCreated events. The network callback shares the flags
 * networkAvailable, MSPStopped, P2PRestarted and checkNetworkStart across timer runs, and uses
 * _tracesStack to record which step a run is in. The export methods gather files into zip
 * archives. CanExecuteQRSetup scans pending files and in-memory state before allowing the QR
 * setup.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Linq;
using System.Diagnostics;
using System.Reflection;
using System.Threading;
using System.Runtime.ExceptionServices;
using QUAVORIX.DbHelper;
using QUAVORIX.Core.DataClasses;
using QUAVORIX.FrontEnd.BusinessLogic.Adapters.Repositories;
using QUAVORIX.Core.Debug;
using QUAVORIX.Utilities;
using QUAVORIX.Translation;
using QUAVORIX.Compression;
using QUAVORIX.Messaging;
using QUAVORIX.SharedLogic;
using QUAVORIX.Serialization.XMLs;
using QUAVORIX.FrontEnd.BusinessLogic;
using QUAVORIX.FrontEnd.BusinessLogic.Managers;
using QUAVORIX.FrontEnd.BusinessLogic.Managers.DatabaseManager;
using QUAVORIX.FrontEnd.Server;
using Trace = QUAVORIX.Core.Debug.Trace;

namespace QUAVORIX.FrontEnd.LocalDatabase
{
    public partial class LocalDB : IDisposable
        , IArticleRepository
        , IDiscountRepository
        , IPaymentRepository
        , IPricelevelRepository
        , IPriceRepository
        , IShopRepository
        , IVisibilityRepository
        , ICustomerRepository
        , ICurrencyRepository
        , IVoucherRepository
        , IDigitalPaymentRepository
        , ICreditCardRepository
        , IOperatorsRepository
        , ICausalRepository
    {

        #region constructor

        /// <summary>
        /// Wires the object to the services already held by BL, so BL.Services must be populated
        /// before construction. Both timers are armed here and first fire after
        /// MaintenanceTimerDueTimeMs. The maintenance timer receives funcGetTransaction as its
        /// state argument, so it does not depend on the _funcGetTransaction field assigned further
        /// down.
        /// </summary>
        public LocalDB(BLogic BL, Func<Transaction> funcGetTransaction)
        {
            this.BL = BL;
            this._configurationRespository = BL.Services.ConfigurationRepository;
            this._pluginSetRepository = BL.Services.PluginSetRepository;
            this._abcRepository = BL.Services.AbcRepository;
            this._dbm = BL.Services.DatabaseManager;
            // Clears the manager's last-error timestamp to DateTime.MinValue, so no earlier error
            // is carried into this instance.
            this._dbm.SetLastErrorTimestamp(DateTime.MinValue);
            this._p2pm = BL.Services.P2PManager;
            this._jm = BL.Services.JournalManager;
            // The tasks manager gets the same BL instance, so it shares the services resolved
            // above.
            this.TasksManager = new TillTasksManager(this.BL);
            ShiftsLock = new object();
            // Folder names under the files path (transactions) and under the data-to-send folder
            // (records queued for the server); each ends with a separator.
            string sep = Path.DirectorySeparatorChar.ToString();
            TransactionsDir = "Transactions" + sep;
            DbTransactionsDir = "DbTransactions" + sep;
            OfflineTransactionsDir = "OfflineTransactions" + sep;
            FileRepositoryDir = "FileRepository" + sep;
            _operatorTableGroupsDir = "OperatorTableGroups" + sep;
            _presenceOperationsDir = "PresenceOperations" + sep;
            _auditLogDir = "AuditLogs" + sep;
            _drinkDispenserErrorsDir = "DrinkDispenserErrors" + sep;
            _complexRecordsDir = "ComplexRecords" + sep;
            _updateComplexRecordsDir = "UpdateComplexRecords" + sep;
            _pluginMasterDetailDir = "PluginMasterDetails" + sep;
            _pluginMasterDetailDBSubDir = "DB" + sep;
            _pluginMasterDetailToSendSubDir = "ToSend" + sep;
            // Trace file names carry their day as yyyy-MM-dd, or as yyyyMMdd before the trace
            // configuration is read.
            _traceDatePartRegex = new System.Text.RegularExpressions.Regex(@"\d{4}-\d{2}-\d{2}");
            // Matches any eight digits in a row. It is stored next to the dashed pattern so that
            // trace files named in either form can be found.
            _traceNotInitializedDatePartRegex = new System.Text.RegularExpressions.Regex(@"\d{8}");
            // Each cache, list and lock object is created empty here and filled later by other
            // members of this partial class.
            articleIsAdditionCache = new SortedDictionary<int, bool>();
            duplicatedCustomersCardnum = new Dictionary<string, string>();
            _signatureErrorsTrnIDList = new List<string>();
            DeleteLocalShiftsTillIds = new List<int>();
            _lockTickGeneration = new object();
            lastLocalTransactionsByOperatorId = new Dictionary<int, TransactionListElement>();
            lockLocalTransactions = new object();
            execFunctionsLock = new object();
            barcodeConfigurationWeight = new BarcodeConfigurationBase<WeightBarcodeCfg>();
            barcodeConfigurationPrice = new BarcodeConfigurationBase<PriceBarcodeCfg>();
            // The first argument is the callback and the second its state object. The third is the
            // delay before the first run and the fourth the repeat period, both in milliseconds.
            networkStatusTimer = new Timer(CheckNetworkStatus, this, MaintenanceTimerDueTimeMs, NetworkCheckTimerPeriodMs);
            maintenanceTimer = new Timer(MaintenanceProcedure, funcGetTransaction, MaintenanceTimerDueTimeMs, MaintenanceTimerPeriodMs);

            _funcGetTransaction = funcGetTransaction;

            // Init receives the transaction factory before any handler is attached. The three
            // handlers below are subscribed only after Init returns.
            _dbm.Init(_funcGetTransaction);
            _dbm.Loaded += DBM_Loaded;
            _dbm.LicenseInvalidated += DBM_LicenseInvalidated;
            _dbm.ActivityLogCreated += DBM_ActivityLogCreated;
        }

        /// <summary>
        /// LoadConfiguration takes the transaction by ref, so it goes through a local and is
        /// written back. Any transaction that LoadConfiguration replaces then reaches the manager
        /// through the event args.
        /// </summary>
        private void DBM_Loaded(object sender, LoadedArgs e)
        {
            Transaction trx = e.Transaction;
            LoadConfiguration(ref trx);
            e.Transaction = trx;
        }

        /// <summary>
        /// Drops the cached license info and sets the validity result to -1, so later license
        /// checks do not use the old result.
        /// </summary>
        private void DBM_LicenseInvalidated(object sender, EventArgs e)
        {
            _licenseInfo = null;
            licenseValidityResult = -1;
        }

        /// <summary>
        /// Forwards the manager's GUID and activity log to InsertActivityLog unchanged.
        /// </summary>
        private void DBM_ActivityLogCreated(object sender, ActivityLogCreatedArgs e)
        {
            InsertActivityLog(e.Guid, e.ActivityLog);
        }

        #endregion constructor

        #region Timers for periodic maintenance/checks

        /// <summary>
        /// Call to start async a MaintenanceProcedure.
        /// </summary>
        /// <param name="startTimerMs">Duration to start Maintenance procedure</param>
        public void StartMaintenanceTimer(int startTimerMs = 10000)
        {
            // Moves the next maintenance run to startTimerMs from now, 10000 by default. The
            // normal period applies afterwards, so calling this again restarts the countdown.
            maintenanceTimer.Change(startTimerMs, MaintenanceTimerPeriodMs);
        }

        /// <summary>
        /// Stop all periodic procedure that aren't strictly needed
        /// </summary>
        public void StopMaintenanceTimer()
        {
            // Timeout.Infinite for both the due time and the period halts the maintenance timer
            // without disposing it. StartMaintenanceTimer can therefore resume it, and the network
            // timer keeps running.
            maintenanceTimer.Change(Timeout.Infinite, Timeout.Infinite);
        }
        #endregion

        #region Dispose

        /// <summary>
        /// Disposes the timers first, so no new callbacks are scheduled against the manager, which
        /// is disposed next. A callback that is already running may still finish. The event
        /// handlers are detached after the manager's Dispose.
        /// </summary>
        public void Dispose()
        {
            networkStatusTimer.Dispose();
            maintenanceTimer.Dispose();
            _dbm.Dispose();
            _dbm.Loaded -= DBM_Loaded;
            _dbm.LicenseInvalidated -= DBM_LicenseInvalidated;
            _dbm.ActivityLogCreated -= DBM_ActivityLogCreated;
        }
        #endregion

        #region Init/Load Db Cache

        /// <summary>
        /// Each call builds a new DataMgr over LocalDBAccess and replaces DbCache, discarding any
        /// previous cache contents.
        /// </summary>
        public void InitializeDBCache()
        {
            DataMgr dataMgr = new DataMgr(LocalDBAccess);

            DbCache = new LocalDbCache(dataMgr);
        }

        #endregion Load Db Cache

        /// <summary>
        /// Pure delegation to DbCreditCard.WildcardMatch, so barcode and card patterns follow the
        /// same matching rules.
        /// </summary>
        public bool WildcardMatch(string str, string pattern)
        {
            return DbCreditCard.WildcardMatch(str, pattern);
        }

        /// <summary>
        /// Returns the index of the matching pattern with the fewest '?' or '#' characters among
        /// the entries whose linked article, menu or promotion passes IsValidVisibility. It returns
        /// -1 for a null or empty array, or when nothing qualifies. With "12??" at index 0 and
        /// "123#" at index 1, if both match and are visible, the counts are 2 and 1, so index 1
        /// wins. On equal counts the strict less-than keeps the earlier index. Any element of
        /// another type, or a null element, throws ArgumentException when the loop reaches it.
        /// </summary>
        public int GetWildcardMatch(string str, LocalDBClassBase[] wildcards)
        {
            if (wildcards == null || wildcards.Length == 0)
            {
                return -1;
            }
            int wildcardMatchIndex = -1;
            int numOfPlaceHoldersInWildcardMatch = int.MaxValue;
            for (int i = 0; i < wildcards.Length; i++)
            {
                string patternToCheck;
                // The casts are tried in order DbBarcode, DbMenuBarcode, DbPromotionBarcode. For
                // promotions the activation barcode is the pattern.
                DbBarcode dbBarcode = wildcards[i] as DbBarcode;
                if (dbBarcode != null)
                {
                    patternToCheck = dbBarcode.Barcode;
                }
                else
                {
                    DbMenuBarcode dbMenuBarcode = wildcards[i] as DbMenuBarcode;
                    if (dbMenuBarcode != null)
                    {
                        patternToCheck = dbMenuBarcode.Barcode;
                    }
                    else
                    {
                        DbPromotionBarcode dbPromotionBarcode = wildcards[i] as DbPromotionBarcode;
                        if (dbPromotionBarcode != null)
                        {
                            patternToCheck = dbPromotionBarcode.ActivationBarcode;
                        }
                        else
                        {
                            throw new ArgumentException("Wrong type array passed to function GetWildcardMatch");
                        }
                    }
                }

                // Defaults to false, so a match whose article, menu or promotion cannot be found
                // is skipped rather than selected.
                bool itemIsValidForTimeSlot = false;

                // The variable was reused in the type chain above, so it is cast again before
                // deciding which lookup applies.
                dbBarcode = wildcards[i] as DbBarcode;
                if (WildcardMatch(str, patternToCheck))
                {
                    if (dbBarcode != null)
                    {
                        // Only the first article returned for the code decides visibility.
                        DbArticle article = GetArticlesByCode(dbBarcode.ArticleCode).FirstOrDefault();
                        if (article != null)
                        {
                            itemIsValidForTimeSlot = IsValidVisibility(article.VisibilityCriteriaID);
                        }
                    }
                    else
                    {
                        DbMenuBarcode dbMenuBarcode = wildcards[i] as DbMenuBarcode;
                        if (dbMenuBarcode != null)
                        {
                            DbMenu dbMenu = GetMenuByCode(dbMenuBarcode.MenuCode);

                            if (dbMenu != null)
                            {
                                itemIsValidForTimeSlot = IsValidVisibility(dbMenu.VisibilityCriteriaID);
                            }
                        }
                        else
                        {
                            DbPromotionBarcode dbPromotionBarcode = wildcards[i] as DbPromotionBarcode;

                            if (dbPromotionBarcode != null)
                            {
                                DbPromotion dbPromotion = GetPromotionByID(dbPromotionBarcode.PromotionID);

                                if (dbPromotion != null)
                                {
                                    itemIsValidForTimeSlot = IsValidVisibility(dbPromotion.VisibilityCriteriaID);
                                }
                            }
                        }
                    }

                    if (itemIsValidForTimeSlot)
                    {
                        // Placeholders are counted on the raw pattern, so a pattern with fewer
                        // placeholders is treated as more specific.
                        int placeholdersCount = 0;
                        for (int j = 0; j < patternToCheck.Length; j++)
                        {
                            if (patternToCheck[j] == '?' || patternToCheck[j] == '#')
                            {
                                placeholdersCount++;
                            }
                        }
                        if (placeholdersCount < numOfPlaceHoldersInWildcardMatch)
                        {
                            wildcardMatchIndex = i;
                            numOfPlaceHoldersInWildcardMatch = placeholdersCount;
                        }
                    }
                }
            }
            return wildcardMatchIndex;
        }

        /// <summary>
        /// Returns the first object that isn't null between the ones passed as arguments.
        /// </summary>
        /// <param name="objs"></param>
        /// <returns></returns>
        public object Coalesce(params object[] objs)
        {
            // Arguments are checked left to right. Null is returned only when every argument is
            // null or none are passed.
            foreach (object obj in objs)
                if (obj != null)
                    return obj;

            return null;
        }

        #region AbcConversions


        public IEnumerable<DbAbcConversion> AbcConversions
        {
            get { return _abcRepository.AbcConversions; }
        }

        #endregion

        #region Abc

        public IEnumerable<DbAbc> Abc
        {
            get { return _abcRepository.Abc; }
        }

        public DbAbc GetAbcByID(int abcID)
        {
            return _abcRepository.GetAbcByID(abcID);
        }


        /// <summary>
        /// Get-only, so this dictionary instance stays the same for the object's lifetime while its
        /// entries can change.
        /// </summary>
        public Dictionary<int, int> DefaultAbc { get; } = new Dictionary<int, int>();
        public Dictionary<int, int> CurrentAbc { get; } = new Dictionary<int, int>();

        #endregion

        /// <summary>
        /// Checks that the shop data mandatory for the country is available; if it is missing, shows a message-box.
        /// </summary>
        public bool IsMandatoryShopInfoAvailable()
        {
            // The check runs only when the country value is 250, a shop is loaded, and the shop
            // code is neither the vending-machine nor the multi-till-app constant. In every other
            // case the method returns true without looking at shop fields. The int? cast makes a
            // null SystemParameters compare unequal instead of throwing.
            bool isValid = true;
            if ((int?)SystemParameters?.Country == 250 && Shop != null && this._dbm.ShopCode != DbAccessConstants.VendingMachineMagicNumber && this._dbm.ShopCode != DbAccessConstants.MultiTillAppMagicNumber)
            {
                Trace.Trc("IsMandatoryShopInfoAvailable enter");
                // All eight values must be non-empty: four read through the shop indexer and
                // SafeConvert.ToString, and four read from shop properties. One empty value makes
                // the result false.
                isValid = !string.IsNullOrEmpty(SafeConvert.ToString(Shop["company_name"])) &&
                            !string.IsNullOrEmpty(SafeConvert.ToString(Shop["siret_number"])) &&
                            !string.IsNullOrEmpty(SafeConvert.ToString(Shop["naf_code"])) &&
                            !string.IsNullOrEmpty(SafeConvert.ToString(Shop["tva_number"])) &&
                            !string.IsNullOrEmpty(Shop.Address) &&
                            !string.IsNullOrEmpty(Shop.ZipCode) &&
                            !string.IsNullOrEmpty(Shop.City) &&
                            !string.IsNullOrEmpty(Shop.Country);
            }

            if (!isValid)
            {
                // The message is shown only when the country check ran and failed, because isValid
                // starts as true.
                string message = Trl.T("Missing data mandatory for the shop.\nPlease call support");
                this.BL.MsgError(message, int.MaxValue);
            }
            return isValid;
        }

        #region Export/Copy/Upload transactions

        /// <summary>
        /// Export all transactions to predefined directory.
        /// </summary>
        /// <param name="exportCompletedTransactions">If set to <c>true</c> export all offline transactions.</param>
        public void ExportTransactionsToFile(bool exportCompletedTransactions = false)
        {
            string zipFileName;
            // Uses CopyTransactionPath in interactive mode; the resulting zip name is discarded.
            ExportTransactionsToFile(exportCompletedTransactions, CopyTransactionPath, true, out zipFileName);
        }

        /// <summary>
        /// Export all transactions to predefined directory.
        /// </summary>
        /// <param name="offlineTransactions">If set to <c>true</c> export all offline transactions.</param>
        /// <param name="exportPath"></param>
        /// <param name="interactive"></param>
        /// <param name="zipFileName"></param>
        public void ExportTransactionsToFile(bool offlineTransactions, string exportPath, bool interactive, out string zipFileName)
        {
            // zipFileName stays null on every early return, so callers can tell that no archive
            // was written.
            zipFileName = null;
            // Only an empty string is caught here. A null path reaches Directory.Exists, which
            // returns false for null, and then gets the invalid-path warning.
            if (exportPath == "")
            {
                if (interactive == true)
                {
                    BL.MsgWarning(Trl.T("Export path not specified, please set the initialization parameter and restart the application"), Int32.MaxValue);
                }
                return;
            }
            if (Directory.Exists(exportPath) == false)
            {
                if (interactive == true)
                {
                    BL.MsgWarning(Trl.T("The export path specified is not valid: {0}", exportPath), Int32.MaxValue);
                }
                return;
            }

            // The offline export reads the manager's offline folder; the standard export reads the
            // local DbTransactions base folder.
            string inDir = offlineTransactions ? _dbm.OfflineTransactionsBaseDir : DbTransactionsBaseDir;

            if (!Directory.Exists(inDir))
            {
                if (interactive)
                {
                    BL.MsgWarning(Trl.T("There are no transactions to be exported in the path {0}", inDir), Int32.MaxValue);
                }
                return;
            }

            zipFileName = offlineTransactions ? ExportOfflineTransactionsFileName : ExportAllTransactionsFileName;
            zipFileName = exportPath + Path.DirectorySeparatorChar + zipFileName;

            Dictionary<string, string> diFilesToZip = new Dictionary<string, string>();
            List<string> dirs2Delete = new List<string>();

            // Only subfolders whose names have the four-two-two dashed shape are scanned. Other
            // folders in the base directory are ignored.
            foreach (string dateDir in Directory.GetDirectories(inDir, @"????-??-??"))
            {
                foreach (string pattern in new string[] { "*Trn*#*.xml", "Withdrawal*#*.xml" })
                {
                    foreach (string xmlTransFile in Directory.GetFiles(dateDir, pattern))
                    {
                        // Removing the inDir prefix keeps the day folder in the archive path, so
                        // "<base><day>\x.xml" is stored as "<day>\x.xml". Dictionary.Add throws if
                        // the same source path is added twice.
                        string relativeFilename = xmlTransFile.Substring(inDir.Length);
                        diFilesToZip.Add(xmlTransFile, relativeFilename);
                    }
                }

                // delete the directory only for offline transactions, because for standard export we need them to remain in place
                if (offlineTransactions)
                {
                    // The folders are only collected here. They are deleted after compression, so
                    // a failed compression leaves the offline files in place.
                    dirs2Delete.Add(dateDir);
                }
            }

            // The shifts file goes into the archive root under its bare file name.
            if (File.Exists(shiftsFile))
            {
                diFilesToZip.Add(shiftsFile, Path.GetFileName(shiftsFile));
            }

            if (!offlineTransactions && Directory.Exists(AuditLogBaseDir))
            {
                foreach (string dateDir in Directory.GetDirectories(AuditLogBaseDir))
                {
                    foreach (string auditLog in Directory.GetFiles(dateDir))
                    {
                        string targetPath = auditLog.Substring(AuditLogBaseDir.Length);
                        // Inserts "AuditLogs" as a folder after the first path segment. A relative
                        // path "<day>\log" becomes "<day>\AuditLogs\log", which places audit logs
                        // beside that day's transactions in the archive. The path must contain a
                        // separator, or Insert gets -1 and throws.
                        targetPath = targetPath.Insert(targetPath.IndexOf(Path.DirectorySeparatorChar), $"{Path.DirectorySeparatorChar}AuditLogs");
                        diFilesToZip.Add(auditLog, targetPath);
                    }
                }
            }

            // The configuration file is written only when the coordinator returns an
            // XmlConfigurationLog. It holds the till ID, the product version of the calling
            // assembly and the log configuration decoded as UTF-8.
            var tillConfiguration = this.BL.CoordinEvent(BLogic.BLogicEvents.GetLogConfiguration, null, null) as XmlConfigurationLog;
            if (tillConfiguration != null)
            {
                // GetCallingAssembly reports the assembly that called this method, which is not
                // necessarily the one containing it.
                string logicAppVersion = FileVersionInfo.GetVersionInfo(Assembly.GetCallingAssembly().Location).ProductVersion;
                var tillInfos = new List<string>()
                {
                    this.Till.ID.ToString(),
                    logicAppVersion,
                    System.Text.Encoding.UTF8.GetString(tillConfiguration.CloseAndGetArray()),
                };
                Serializator.SerializeFile(this.tillConfigurationFile, tillInfos);
                diFilesToZip.Add(this.tillConfigurationFile, Path.GetFileName(this.tillConfigurationFile));
            }

            // Each dictionary key is a source path on disk and its value the entry name inside the
            // archive.
            CompressionHelper.CompressFiles(zipFileName, diFilesToZip);

            foreach (string dir2Delete in dirs2Delete)
            {
                Directory.Delete(dir2Delete, true);
            }
            // File.Delete does not throw when the file is absent, so this is harmless when no
            // configuration file was written.
            File.Delete(this.tillConfigurationFile);
        }

        /// <summary>
        /// Export all transactions to predefined directory, on the local till and on all connected tills.
        /// </summary>
        /// <param name="exportCompletedTransactions">Offline transactions or not</param>
        public void ExportAllTransactionsToFile(bool exportCompletedTransactions = false)
        {
            // The local till is exported first, through the interactive overload, so path problems
            // are reported before the remote tills are contacted.
            ExportTransactionsToFile(exportCompletedTransactions);

            if (BL.MSP != null)
            {
                // Tills flagged as order-taking only are skipped. Each remaining active queue is
                // asked for its transactions in turn.
                foreach (MessageQueueManager q in BL.MSP.ActiveQueues.Where(q => !q.TillIsOrderTakingOnly))
                {
                    try
                    {
                        BL.WarningInformation(Trl.T("Exporting till {0}", q.TillCode));

                        // A null reply is skipped. The finally block below still closes the
                        // progress warning for that till.
                        byte[] gZippedArray = BL.MSP.GetTransactions(q.DestinationIpAddress, exportCompletedTransactions);

                        if (gZippedArray == null)
                        {
                            continue;
                        }
                        // The file name joins shop code, till code and local time, for example
                        // "s12_t3-<yyyy-MM-dd HH-mm-ss>.zip", with "_offl" before ".zip" for
                        // offline exports. CopyTransactionPath is not checked again here.
                        string filename = CopyTransactionPath + Path.DirectorySeparatorChar + "s" + q.ShopCode
                            + "_t" + q.TillCode + "-" + DateTime.Now.ToString("yyyy-MM-dd HH-mm-ss");

                        filename += exportCompletedTransactions ? "_offl.zip" : ".zip";

                        // There is no catch, so an exception for one till ends the loop and
                        // propagates, after the warning for that till is closed.
                        CompressionHelper.GZipArrayToFile(gZippedArray, filename);
                    }
                    finally
                    {
                        BL.WarningClose();
                    }
                }
            }
        }

        #endregion Export/Copy transactions

        #region Export/Copy journals

        /// <summary>
        /// Export all journals to predefined directory
        /// </summary>
        public void CopyJournalsToFile()
        {
            // Validation runs in the same order as the transaction export, but always shows the
            // warnings because there is no non-interactive mode.
            if (CopyTransactionPath == "")
            {
                BL.MsgWarning(Trl.T("Export path not specified, please set the initialization parameter and restart the application"), Int32.MaxValue);
                return;
            }
            if (Directory.Exists(CopyTransactionPath) == false)
            {
                BL.MsgWarning(Trl.T("The export path specified is not valid: {0}", CopyTransactionPath), Int32.MaxValue);
                return;
            }
            if (!Directory.Exists(_dbm.JournalsBaseDir))
            {
                BL.MsgWarning(Trl.T("There are no journals to be exported in the path {0}", _dbm.JournalsBaseDir), Int32.MaxValue);
                return;
            }

            // The manifest path is built by concatenation, so JournalsBaseDir is expected to end
            // with a separator.
            using (StreamWriter sw = new StreamWriter(_dbm.JournalsBaseDir + "manifest.xml"))
            {
                sw.Write("<till-data>\n <id>{0}</id>\n</till-data>\n", Till.ID);
            }

            // Packs only *.journal files and the manifest from the journals folder into
            // ExportJournalsFileName, used as given. The manifest is then deleted, so it exists
            // only while the archive is being made.
            CompressionHelper.CompressFiles(ExportJournalsFileName, _dbm.JournalsBaseDir, false, null, false, new string[] { "*.journal", "manifest.xml" });

            File.Delete(_dbm.JournalsBaseDir + "manifest.xml");
        }
        #endregion Export/Copy journals

        public bool SendMail(MailRequest mailRequest)
        {
            // Forwards the request to the manager's server object and returns its result
            // unchanged.
            return _dbm.Server.SendMail(mailRequest);
        }

        /// <summary>
        /// Keys are procedure name plus step text and values are the step text. The entries show
        /// which steps of the timer callbacks are in progress when a run seems stuck.
        /// </summary>
        private Dictionary<string, string> _tracesStack = new Dictionary<string, string>();

        /// <summary>
        /// Adding a key that is already present does nothing. The last-activity time and last-added
        /// step of each timer procedure change only on an actual insert.
        /// </summary>
        private void _addStack(string procedure, string line)
        {
            lock (_tracesStack)
            {
                string key = procedure + line;

                if (!_tracesStack.ContainsKey(key))
                {
                    _tracesStack.Add(key, line);
                    if (procedure == "MaintenanceProcedure")
                    {
                        _lastMaintenanceStack = DateTime.Now;
                        lastMaintenanceAdd = line;
                    }
                    if (procedure == "CheckNetworkStatus")
                    {
                        _lastCheckNetworkStack = DateTime.Now;
                        lastCheckNetworkAdd = line;
                    }
                }
            }
        }

        /// <summary>
        /// Mirrors _addStack. Removing a missing key does nothing, and the last-removed step is
        /// recorded only when a key is removed.
        /// </summary>
        private void _removeStack(string procedure, string line)
        {
            lock (_tracesStack)
            {
                string key = procedure + line;

                if (_tracesStack.ContainsKey(key))
                {
                    _tracesStack.Remove(key);
                    if (procedure == "MaintenanceProcedure")
                    {
                        _lastMaintenanceStack = DateTime.Now;
                        lastMaintenanceRemove = line;
                    }
                    if (procedure == "CheckNetworkStatus")
                    {
                        _lastCheckNetworkStack = DateTime.Now;
                        lastCheckNetworkRemove = line;
                    }
                }
            }
        }

        /// <summary>
        /// On .NET Framework this attribute lets the catch block below receive corrupted-state
        /// exceptions instead of the process being torn down.
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        private void CheckNetworkStatus(Object o)
        {
            if (_dbm.UnitTestRunning)
            {
                return;
            }

            if (BL.CloseApplicationInProgress)
            {
                // Do not waste time if on the central and we are closing cashdesk
                Trace.Trc("Closing application, skip network check");
                return;
            }

            // A start time other than MinValue means an earlier run has not finished, so this run
            // returns without working. If that run started more than 30 seconds ago and the last
            // dump is also older than 30 seconds, the stuck steps are logged once. For example, a
            // run that started 40 seconds ago is logged, and a firing ten seconds later stays
            // silent because the dump timestamp was just refreshed.
            if (checkNetworkStart != DateTime.MinValue)
            {
                if (checkNetworkStart.AddSeconds(30) < DateTime.Now &&
                    lastCheckNetworkProcedure.AddSeconds(30) < DateTime.Now)
                {
                    Trace.Trc("Skip Network check timer, last start at {0:HH:mm:ss}", checkNetworkStart);
                    Trace.Trc("********** Skip Network check timer ***********, last activity at {0:HH:mm:ss}", _lastCheckNetworkStack);
                    lock (_tracesStack)
                    {
                        foreach (string k in _tracesStack.Keys)
                        {
                            if (k.Contains("CheckNetworkStatus"))
                            {
                                Trace.Trc(_tracesStack[k]);
                            }
                        }
                    }
                    Trace.Trc("LastAdd={0}, LastRemove={1}", lastCheckNetworkAdd, lastCheckNetworkRemove);
                    Trace.Trc("******************");
                    lastCheckNetworkProcedure = DateTime.Now;
                }
                return;
            }

            try
            {
                // Marks this run as in progress. The finally block resets it even on exceptions,
                // so a failed run does not block later ones.
                checkNetworkStart = DateTime.Now;
                // The availability seen by the previous run, kept so that only changes trigger
                // stop and start actions.
                bool wasAvailable = networkAvailable;
                _addStack("CheckNetworkStatus", "Win32.LastCheckIpAddressWasValid");
                networkAvailable = IPAddressUtils.LastCheckIpAddressWasValid;
                _removeStack("CheckNetworkStatus", "Win32.LastCheckIpAddressWasValid");
                _addStack("CheckNetworkStatus", "EnableDisableMSP");
                // enable/disable MSP depending on the network status
                if (BL.MSP != null)
                {
                    if (!MSPStopped)
                    {
                        // stop MSP if network isn't available and it was when we've checked the last time
                        if (_p2pm.ForceP2POffline || ((!networkAvailable && wasAvailable)))
                        {
                            MSPStopped = true;
                            BL.MSP.Stop();
                            Trace.Trc("*** MSP was stopped because the IP address is not valid or the network is not available***");
                        }
                    }
                    else
                    {
                        // start MSP if network is now available and it wasn't when we've checked the last time
                        if (MSPStopped && (!_p2pm.ForceP2POffline) && networkAvailable && !BL.MSP.Started)
                        {
                            BL.MSP.Start(true);
                            if (BL.MSP.Started)
                            {
                                MSPStopped = false;
                                wasAvailable = false;  // to see the P2P restarted later in refresh timer
                                despoolJob = true; // this is needed to try to resend the jobs despooled at boot
                                Trace.Trc("*** MSP was started from maintenance procedure***");
                            }
                        }
                    }
                }
                _removeStack("CheckNetworkStatus", "EnableDisableMSP");
                if (!networkAvailable)
                {
                    // Connection lost
                    if (wasAvailable)
                    {
                        Trace.Trc("*** Network is no more available ***");
                    }
                }
                else if ((networkAvailable && !wasAvailable))
                {
                    // A disabled MSP could be enabled here after network becomes available.
                    P2PRestarted = true;

                    Trace.Trc("*** Network is available again ***");
                }

                // When MSP is running, the post-restart work is done once and the flag is cleared.
                // When it is not running, another start is attempted and the flag stays set, so a
                // later run tries again.
                if (P2PRestarted && BL.MSP != null)
                {
                    if (BL.MSP.Started)
                    {
                        if (!BL.InitializeApplicationInProgress)
                        {
                            // Waits some seconds to give time to P2P to start properly
                            Thread.Sleep(MaintenanceTimerDueTimeMs);
                        }
                        P2PRestarted = false;

                        // shift syncronization should be retried when network is back
                        shiftSyncronized = false;

                        // at the startup this procedure is executed by LogicApplication,
                        // after the synchronization of restricted configuration 
                        if (!BL.InitializeApplicationInProgress)
                        {
                            // Communicate network site's till list in correct order
                            // in order to initialize correctly the forward sales
                            BL.MSP.SendRegistrationMessageImmediate();
                        }
                    }
                    else
                    {
                        // in case of RUD or MSP Server => The till was offline and this is required
                        BL.MSP.Start(true);
                    }
                }
                // Raised on every run that reaches this point, whether or not anything changed.
                BL.CoordinEvent(BLogic.BLogicEvents.RefreshP2PInfos, null, null);
            }
            catch (Exception ex)
            {
                // Errors are logged and not rethrown, so the timer keeps firing on later periods.
                Trace.LogException(ex, "Error in network check", false);
            }
            finally
            {
                checkNetworkStart = DateTime.MinValue;
            }
        }

        public CanExecuteQRSetupResult CanExecuteQRSetup()
        {
            // The checks run in a fixed order and the first blocking one is returned. Ok means
            // every check passed.
            if (BL.InitializeApplicationInProgress || BL.CloseApplicationInProgress)
            {
                return CanExecuteQRSetupResult.ApplicationStartingOrClosing;
            }
            if (sendofflineInProgress)
            {
                return CanExecuteQRSetupResult.SendOfflineInProgress;
            }
            if (DataToSendPresent())
            {
                return CanExecuteQRSetupResult.DataToSendPresent;
            }
            if (OfflineTransactionsOrWithdrawalsPresent())
            {
                return CanExecuteQRSetupResult.OfflineTransactionsOrWithdrawalsPresent;
            }
            // Either offline shift file alone is enough to block the setup.
            if (File.Exists(shiftsClosedOfflineFile) || File.Exists(ShiftsOpenOfflineFile))
            {
                return CanExecuteQRSetupResult.ShiftsOfflinePresents;
            }
            if (ShiftsToSynchPresent())
            {
                return CanExecuteQRSetupResult.ShiftsToBeSynched;
            }
            if (DespoolJobsPresent())
            {
                return CanExecuteQRSetupResult.DespoolJobsPresent;
            }
            return CanExecuteQRSetupResult.Ok;
        }

        private bool ShiftsToSynchPresent()
        {
            // Pending shifts are looked for only while shifts are unsynchronised, MSP exists with
            // at least one active queue and is not stopped, and the till is not order-taking only.
            // Otherwise nothing is reported as pending.
            if (!shiftSyncronized && BL.MSP != null && BL.MSP.ActiveQueues.Length != 0 && !MSPStopped && !BL.CheckTillIsOrderTakingOnly(false))
            {
                ShiftInfos shiftInfos = LoadShiftFile(true);
                if (shiftInfos != null && shiftInfos.Shifts != null && shiftInfos.Shifts.Length > 0)
                {
                    foreach (var shift in shiftInfos.Shifts)
                    {
                        // An end-of-day shift counts if it has no closing date, or if it closed
                        // fewer than ClosedShiftsMaxDays days before today. With a limit of 3, a
                        // shift closed 2.5 days before midnight today gives 2.5 < 3 and is
                        // pending; one closed exactly 3 days before is not.
                        if (shift.Type == DbShift.ClosingType.EndOfDay && (shift.ClosingDate == DateTime.MinValue || ((DateTime.Today - shift.ClosingDate).TotalDays < this.BL.DB.ClosedShiftsMaxDays)))
                        {
                            return true;
                        }
                    }
                }
            }
            return false;
        }

        private bool DespoolJobsPresent()
        {
            // A despool already running blocks the setup before any file is read.
            if (DespoolJobsInProgress)
            {
                return true;
            }

            // In questi casi l'operazione potrebbe prendere parecchio
            if (printJobs != null)
            {
                return printJobs.Count > 0;
            }

            try
            {
                List<PrintJob> jobs = null;
                if (File.Exists(jobsFileName))
                {
                    // Any failure while reading or deserialising the jobs file is swallowed, and
                    // the method then returns false.
                    jobs = Serializator.DeserializeFile<List<PrintJob>>(jobsFileName);
                }
                if (jobs != null && jobs.Count > 0)
                {
                    return true;
                }
            }
            catch
            {
                // Fail silently
            }

            return false;
        }

        private bool OfflineTransactionsOrWithdrawalsPresent()
        {
            // The default pattern can be replaced by the plugin manager through the ref argument
            // before the scan.
            string filepattern = @"DbTrn*.xml";

            // Overwrite the filepattern in the case that we want to completely override the file
            BL.PM.OverwriteTransactionFilePattern(ref filepattern);

            // A missing offline base folder means nothing is pending.
            if (!Directory.Exists(_dbm.OfflineTransactionsBaseDir))
            {
                return false;
            }
            // Scans the dashed day folders and stops at the first folder holding either a matching
            // transaction file or a withdrawal file.
            foreach (string dateDir in Directory.GetDirectories(_dbm.OfflineTransactionsBaseDir, "????-??-??"))
            {
                string[] xmlTransFiles = Directory.GetFiles(dateDir, filepattern);
                if (xmlTransFiles != null && xmlTransFiles.Length > 0)
                {
                    return true;
                }
                string[] xmlWithdrawalFiles = Directory.GetFiles(dateDir, @"Withdrawal*.xml");
                if (xmlWithdrawalFiles != null && xmlWithdrawalFiles.Length > 0)
                {
                    return true;
                }
            }
            return false;
        }



        private bool DataToSendPresent()
        {
            // Breadth-first walk from the data-to-send base folder, using a list as a queue; it
            // returns true at the first file found anywhere. The base folder must exist, or
            // Directory.GetDirectories throws DirectoryNotFoundException, which CanExecuteQRSetup
            // does not catch.
            List<string> folders = new List<string>();
            folders.Add(_dbm.DataToSendBaseDir);
            while (folders.Count > 0)
            {
                string folder = folders[0];
                folders.RemoveAt(0);
                string[] files, directories;
                // A folder named XmlErrors, in any letter case, is skipped together with its
                // subfolders, so files there never count. A path ending in a separator gives an
                // empty name from GetFileName and is never skipped.
                if (!Path.GetFileName(folder).Equals("XmlErrors", StringComparison.OrdinalIgnoreCase))
                {
                    directories = Directory.GetDirectories(folder);
                    folders.AddRange(directories);
                    files = Directory.GetFiles(folder);
                    if (files != null && files.Length > 0)
                    {
                        return true;
                    }
                }
            }
            return false;
        }
    }
}
