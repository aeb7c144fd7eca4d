/*
 * Sets up the server's database access object from app settings and the executable's XML config
 * file, and provides the basic single-connection record operations built on it. The constructor
 * reads settings, prepares trace, repository, load balancer, mail proxy and plugin state, then
 * builds per-alias table snapshot definitions that GetLocalDbTableSnapshot later looks up. Each
 * record method opens its own connection through CreateCommand, works inside one transaction where
 * it writes, and releases the connection through CloseCommand in a finally block. Failures are
 * logged with the database alias and rethrown. Version and configuration-log methods reread the
 * config file on every call to list additional servers.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Configuration;
using System.Data;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Runtime.Caching;
using System.Xml;
using QUAVORIX.Core.DataClasses;
using QUAVORIX.Core.Debug;
using QUAVORIX.DbHelper;
using QUAVORIX.FrontEnd.Server.FileDistributionManager;
using QUAVORIX.SharedData;
using QUAVORIX.Utilities;
using QUAVORIX.Win32Api;
using Trace = QUAVORIX.Core.Debug.Trace;

namespace QUAVORIX.FrontEnd.Server;

public partial class DbAccess : MarshalByRefObject, IFrontEndDbAccess
{
    private readonly SortedList<string, KeyValuePair<DateTime, IEnumerable<string>>> _clientPublicKeys = new SortedList<string, KeyValuePair<DateTime, IEnumerable<string>>>();

    private readonly SortedList<string, KeyValuePair<DateTime, DbSSClient>> _clientInfo = new SortedList<string, KeyValuePair<DateTime, DbSSClient>>();

    private readonly MemoryCache _identityServerCache = MemoryCache.Default;

    private readonly SortedList<string, string> _tillUniqueIdentifiers = new SortedList<string, string>();

    /// <summary>
    /// Stays true unless the create-indexes setting is "true" in any letter case.
    /// </summary>
    public bool NoIndexInLocalDB = true;

    private List<string> _tablesWithDefaults = new List<string>();

    /// <summary>
    /// Keyed by (database alias, table name); the empty alias holds the entries shared by all
    /// aliases. CreateLocalDbSnapshotData replaces the whole instance rather than editing it.
    /// </summary>
    private ConcurrentDictionary<KeyValuePair<string, string>, TableSnapshotData> _localDbSnapshotData = new ConcurrentDictionary<KeyValuePair<string, string>, TableSnapshotData>();

    private readonly object _instanceLocker = new object();

    private SortedList<string, KeyValuePair<DateTime, DbSecurityParameters>> _securityParametersPerDbAlias = new SortedList<string, KeyValuePair<DateTime, DbSecurityParameters>>();

    private object _lockSnapshotAvailable = new object();

    private readonly object _snapshotCountLock = new object();

    private readonly ConcurrentDictionary<Tuple<string, string>, StringCollection> _afterProcedures = new ConcurrentDictionary<Tuple<string, string>, StringCollection>();

    private readonly Dictionary<string, TransactionsSequenceCache> transactionSequences = new Dictionary<string, TransactionsSequenceCache>();

    private Dictionary<string, PrintDocTypeHelper> _printDocTypeHelpers = new Dictionary<string, PrintDocTypeHelper>();

    /// <summary>
    /// Ordered from date only, to seconds, to milliseconds.
    /// </summary>
    private readonly string[] dateFormats = new string[3] { "yyyyMMdd", "yyyyMMddTHHmmss", "yyyyMMddTHHmmss.fff" };

    private Dictionary<string, int> cachedClosedShiftsMaxDaysByDbAlias = new Dictionary<string, int>();

    private readonly Dictionary<string, DeltaDbStatus> deltaDbPresent = new Dictionary<string, DeltaDbStatus>();

    /// <summary>
    /// Per-alias flag that LogConfiguration sets after a successful save, so later calls for the
    /// same alias skip the work.
    /// </summary>
    private Dictionary<string, bool> configurationLogged = new Dictionary<string, bool>();

    public DbAccess()
    {
        // Relative to the process working directory; the plugins-path setting replaces it.
        string pluginsPath = ".\\Plugins\\";
        // Defaults are set first so that any setting missing from the app config keeps these
        // values.
        TemporaryDataDirectory = "";
        KeepTemporaryFiles = false;
        DbSnapshotInMemory = true;
        AddDefaultValuesTables();
        // GetEntryAssembly returns null when the process was not started from a managed
        // executable, so the calling assembly is used instead.
        Assembly assembly = Assembly.GetEntryAssembly();
        if (assembly == null)
        {
            assembly = Assembly.GetCallingAssembly();
        }
        ParametersDirectory = Path.GetDirectoryName(assembly.Location);
        // The repository sits beside the parameters directory, not inside it. For example, a
        // binary in C:\Svc\Bin gives C:\Svc\Repository. The repository-base setting below can
        // replace it.
        string repositoryBaseDir = Path.Combine(Path.GetDirectoryName(ParametersDirectory), "Repository");
        DistributionServer.RepositoryBaseDir = repositoryBaseDir;
        DistributionServer.DefaultStorageAccess = new LocalFileSystemStorageAccess(repositoryBaseDir);
        NameValueCollection appSettings = ConfigurationManager.AppSettings;
        // May be null here; it falls back to the parameters directory further down.
        TemporaryDataDirectory = appSettings["temporary-path"];
        string setting = appSettings["trace-level"];
        CoreDebugConfiguration configuration = Trace.Configuration;
        // Only the value "full" changes the level; any other value leaves the configured default.
        if (setting != null && setting.ToLower() == "full")
        {
            configuration.Level = Trace.TraceLevel.Full;
        }
        setting = appSettings["trace-days"];
        if (!string.IsNullOrEmpty(setting))
        {
            // The parse result is not checked, so a non-numeric value sets Days to 0.
            int.TryParse(setting, out var result);
            configuration.Days = result;
        }
        setting = appSettings["trace-max-chunk-size-mb"];
        // Unlike trace-days, this value is applied only when it parses.
        if (!string.IsNullOrEmpty(setting) && int.TryParse(setting, out var maxChunkSizeMB))
        {
            configuration.MaxChunkSizeMB = maxChunkSizeMB;
        }
        // Applied once, after all three trace settings have been copied into the configuration.
        Trace.ApplyConfiguration(configuration);
        setting = appSettings["keep-temporary-files"];
        if (setting != null && setting.ToLower() == "true")
        {
            KeepTemporaryFiles = true;
        }
        setting = appSettings["db-snapshot-in-memory"];
        if (setting != null && setting.ToLower() == "false")
        {
            DbSnapshotInMemory = false;
        }
        setting = appSettings["plugins-path"];
        if (setting != null)
        {
            pluginsPath = setting;
        }
        setting = appSettings["create-indexes"];
        if (setting != null && setting.ToLower() == "true")
        {
            NoIndexInLocalDB = false;
        }
        setting = appSettings["max-concurrent-snapshots"];
        if (setting != null)
        {
            // A value that fails to parse writes 0, which the next check treats the same as an
            // unset zero.
            int.TryParse(setting, out _maxConcurrentSnapshots);
        }
        if (_maxConcurrentSnapshots == 0)
        {
            // For example, on an 8-processor machine the limit becomes 16.
            _maxConcurrentSnapshots = Environment.ProcessorCount * 2;
        }
        setting = appSettings["repository-base"];
        if (!string.IsNullOrEmpty(setting))
        {
            DistributionServer.RepositoryBaseDir = setting;
            DistributionServer.DefaultStorageAccess = new LocalFileSystemStorageAccess(setting);
        }
        setting = appSettings["allow-execute-statements"];
        // Enabled when the setting is missing; only an explicit "false" turns it off.
        _enableExecuteStatements = setting == null || setting.ToLower() != "false";
        setting = appSettings["support-data-path"];
        if (!string.IsNullOrEmpty(setting))
        {
            SupportDataDirectory = setting;
        }
        // The standard application config file name, which is the executable path plus ".config".
        string configFilePath = assembly.Location + ".config";
        XmlNode quavorixBaseNode = null;
        if (File.Exists(configFilePath))
        {
            XmlDocument xmlDocument = new XmlDocument();
            xmlDocument.Load(configFilePath);
            XmlNode documentElement = xmlDocument.DocumentElement;
            if (documentElement == null)
            {
                return;
            }
            // Stays null when the file does not exist. Both LoadBalancer and CheckMailProxy then
            // receive null, and CheckMailProxy leaves the mail proxy unset.
            quavorixBaseNode = documentElement.SelectSingleNode("quavorix-server-service");
        }
        balancer = new LoadBalancer(quavorixBaseNode);
        // Applied after the config file is read, so an empty temporary-path setting also falls
        // back to the executable's directory. The directory is created when missing.
        if (string.IsNullOrEmpty(TemporaryDataDirectory))
        {
            TemporaryDataDirectory = ParametersDirectory;
        }
        if (!Directory.Exists(TemporaryDataDirectory))
        {
            Directory.CreateDirectory(TemporaryDataDirectory);
        }
        Trace.TrcFull("Service temporary directory: {0}", TemporaryDataDirectory);
        FileVersionInfo versionInfo = FileVersionInfo.GetVersionInfo(Assembly.GetExecutingAssembly().Location);
        // Cached here and returned as the main version by GetServerVersions and
        // GetWCFServerVersions.
        frontendServerVersion = versionInfo.ProductVersion;
        CheckMailProxy(quavorixBaseNode);
        // The plugin manager is given this instance, so it is created only after every setting
        // above has been applied.
        PM = new FrontEndPluginManager(this);
        PM.LoadPlugins(pluginsPath);
        cardBalanceUpdater = new CardBalanceUpdater();
        CreateUserTablesWatcher();
        // Needs ParametersDirectory, which is assigned near the top of the constructor.
        CreateLocalDbSnapshotData();
        LM = LM ?? new Licensing.LicenseServer.LicenseServiceManager(this);
    }

    /// <summary>
    /// Appends to the list, so each extra call adds a duplicate entry.
    /// </summary>
    private void AddDefaultValuesTables()
    {
        _tablesWithDefaults.Add("customers");
    }

    /// <summary>
    /// Builds every entry in a plain dictionary and then publishes it as a new concurrent
    /// dictionary in one assignment. Readers of _localDbSnapshotData therefore see either the old
    /// set or the complete new one, never a partial build.
    /// </summary>
    private void CreateLocalDbSnapshotData()
    {
        Trace.Trc("Create local database snapshot data");
        Dictionary<KeyValuePair<string, string>, TableSnapshotData> dictionary = new Dictionary<KeyValuePair<string, string>, TableSnapshotData>();
        foreach (TableSnapshotData defaultTableSnapshotData in GetDefaultTableSnapshotData())
        {
            // Built-in defaults are stored under the empty alias, so they serve as fallbacks for
            // every alias.
            KeyValuePair<string, string> key = new KeyValuePair<string, string>("", defaultTableSnapshotData.TableName);
            dictionary[key] = defaultTableSnapshotData;
        }
        List<string> list = new List<string>();
        // The empty alias is processed first, before any alias found from file names.
        list.Add("");
        string[] files = Directory.GetFiles(ParametersDirectory, "*UserTables*.xml");
        foreach (string userTablesFile in files)
        {
            string fileName = Path.GetFileName(userTablesFile);
            // The alias is the file-name prefix before "usertables", matched in any case, and is
            // then lowercased. For example, "Shop1UserTables.xml" gives "shop1", and
            // "UserTables.xml" gives "", which is skipped because it is already in the list. Two
            // files with the same prefix add that alias twice.
            string dbAlias = fileName.Substring(0, fileName.IndexOf("usertables", StringComparison.OrdinalIgnoreCase));
            if (dbAlias != "")
            {
                list.Add(dbAlias.ToLower());
            }
        }
        foreach (string item in list)
        {
            AddUserTables(item, ParametersDirectory, dictionary);
        }
        _localDbSnapshotData = new ConcurrentDictionary<KeyValuePair<string, string>, TableSnapshotData>(dictionary);
    }

    /// <summary>
    /// Tries the exact (alias, table) key first, then the shared empty-alias entry, and returns
    /// null when neither exists. Keys compare with ordinal string equality and aliases were stored
    /// lowercased, so callers must pass a lowercase alias to hit alias-specific entries.
    /// </summary>
    private TableSnapshotData GetLocalDbTableSnapshot(string dbAlias, string tableName)
    {
        KeyValuePair<string, string> key = new KeyValuePair<string, string>(dbAlias, tableName);
        if (_localDbSnapshotData.TryGetValue(key, out var value))
        {
            return value;
        }
        key = new KeyValuePair<string, string>("", tableName);
        if (_localDbSnapshotData.TryGetValue(key, out value))
        {
            return value;
        }
        return null;
    }

    /// <summary>
    /// Clears mailServer when there is no config node or no smtp-proxy child. Otherwise it creates
    /// fresh MailServerData and copies each child element only when present and non-empty; absent
    /// ones keep MailServerData's own defaults.
    /// </summary>
    public void CheckMailProxy(XmlNode quavorixBaseNode)
    {
        if (quavorixBaseNode == null)
        {
            mailServer = null;
            return;
        }
        XmlNode xmlNode = quavorixBaseNode.SelectSingleNode("smtp-proxy");
        if (xmlNode == null)
        {
            mailServer = null;
            return;
        }
        mailServer = new MailServerData();
        XmlNode settingNode = xmlNode.SelectSingleNode("mail-server");
        if (settingNode != null && !string.IsNullOrEmpty(settingNode.InnerText))
        {
            mailServer.SMTPServer = settingNode.InnerText;
        }
        settingNode = xmlNode.SelectSingleNode("port");
        if (settingNode != null && !string.IsNullOrEmpty(settingNode.InnerText))
        {
            // Port and enable-ssl pass through SafeConvert, so their text is converted rather than
            // copied.
            mailServer.SMTPPort = SafeConvert.ToInt32(settingNode.InnerText);
        }
        settingNode = xmlNode.SelectSingleNode("smtp-user-name");
        if (settingNode != null && !string.IsNullOrEmpty(settingNode.InnerText))
        {
            mailServer.SMTPUserName = settingNode.InnerText;
        }
        settingNode = xmlNode.SelectSingleNode("smtp-password");
        if (settingNode != null && !string.IsNullOrEmpty(settingNode.InnerText))
        {
            mailServer.SMTPPassword = settingNode.InnerText;
        }
        settingNode = xmlNode.SelectSingleNode("enable-ssl");
        if (settingNode != null && !string.IsNullOrEmpty(settingNode.InnerText))
        {
            mailServer.EnableSSL = SafeConvert.ToBoolean(settingNode.InnerText);
        }
        settingNode = xmlNode.SelectSingleNode("sender-address");
        if (settingNode != null && !string.IsNullOrEmpty(settingNode.InnerText))
        {
            mailServer.SenderAddress = settingNode.InnerText;
        }
        settingNode = xmlNode.SelectSingleNode("sender-description");
        if (settingNode != null && !string.IsNullOrEmpty(settingNode.InnerText))
        {
            mailServer.SenderName = settingNode.InnerText;
        }
    }

    /// <summary>
    /// Rereads the config file on every call. An empty array is returned when the file or root
    /// element is missing. Otherwise there is one entry per additional-server element, in document
    /// order; a missing version, connection or connection-droid child yields null for that value.
    /// </summary>
    public void GetServerVersions(out string mainVersion, out AdditionalServerVersion[] additionalVersions)
    {
        mainVersion = frontendServerVersion;
        additionalVersions = new AdditionalServerVersion[0];
        Assembly assembly = Assembly.GetEntryAssembly();
        if (assembly == null)
        {
            assembly = Assembly.GetCallingAssembly();
        }
        string text = assembly.Location + ".config";
        if (File.Exists(text))
        {
            XmlDocument xmlDocument = new XmlDocument();
            xmlDocument.Load(text);
            // SelectNodes returns an empty list when nothing matches, so null here comes only from
            // a missing root element.
            XmlNodeList xmlNodeList = xmlDocument.DocumentElement?.SelectNodes("quavorix-server-service/additional-server");
            if (xmlNodeList == null)
            {
                return;
            }
            additionalVersions = new AdditionalServerVersion[xmlNodeList.Count];
            for (int i = 0; i < xmlNodeList.Count; i++)
            {
                XmlNode xmlNode = xmlNodeList[i].SelectSingleNode("connection-droid");
                AdditionalServerVersion additionalServerVersion = new AdditionalServerVersion(xmlNodeList[i].SelectSingleNode("version")?.InnerText, xmlNodeList[i].SelectSingleNode("connection")?.InnerText, xmlNode?.InnerText);
                additionalVersions[i] = additionalServerVersion;
            }
        }
    }

    /// <summary>
    /// Same source as GetServerVersions, but only entries with a non-empty connection-wcf child are
    /// kept, so the array can be shorter than the element count. The third constructor value is
    /// always null.
    /// </summary>
    public void GetWCFServerVersions(out string mainVersion, out AdditionalServerVersion[] additionalVersions)
    {
        mainVersion = frontendServerVersion;
        additionalVersions = new AdditionalServerVersion[0];
        Assembly assembly = Assembly.GetEntryAssembly();
        if (assembly == null)
        {
            assembly = Assembly.GetCallingAssembly();
        }
        string text = assembly.Location + ".config";
        if (!File.Exists(text))
        {
            return;
        }
        XmlDocument xmlDocument = new XmlDocument();
        xmlDocument.Load(text);
        if (xmlDocument.DocumentElement == null)
        {
            return;
        }
        XmlNodeList xmlNodeList = xmlDocument.DocumentElement.SelectNodes("quavorix-server-service/additional-server");
        if (xmlNodeList != null)
        {
            List<AdditionalServerVersion> list = new List<AdditionalServerVersion>();
            for (int i = 0; i < xmlNodeList.Count; i++)
            {
                XmlNode xmlNode = xmlNodeList[i].SelectSingleNode("connection-wcf");
                if (!string.IsNullOrEmpty(xmlNode?.InnerText))
                {
                    string connectionString = xmlNode.InnerText;
                    if (connectionString.ToLower().StartsWith("http://"))
                    {
                        connectionString = connectionString.Substring(7);
                    }
                    AdditionalServerVersion item = new AdditionalServerVersion(xmlNodeList[i].SelectSingleNode("version")?.InnerText, connectionString, null);
                    list.Add(item);
                }
            }
            additionalVersions = list.ToArray();
        }
    }

    /// <summary>
    /// The flag is set only after the save returns. If SaveServerConfigurationLog throws, the flag
    /// stays unset and the next call for that alias tries again.
    /// </summary>
    private void LogConfiguration(string dbAlias)
    {
        if (configurationLogged.ContainsKey(dbAlias) && configurationLogged[dbAlias])
        {
            return;
        }
        XmlConfigurationLog serverConfiguration = GetServerConfiguration();
        SaveServerConfigurationLog(dbAlias, Environment.MachineName, serverConfiguration.CloseAndGetArray());
        configurationLogged[dbAlias] = true;
    }

    /// <summary>
    /// Collects system facts, server versions, referenced assembly versions and all app settings
    /// into one log, grouped under numbered section names.
    /// </summary>
    private XmlConfigurationLog GetServerConfiguration()
    {
        XmlConfigurationLog xmlConfigurationLog = new XmlConfigurationLog("ServerConfiguration");
        xmlConfigurationLog.LogConfigurationLine("1.System", "OS Version", Environment.OSVersion.ToString(), "");
        xmlConfigurationLog.LogConfigurationLine("1.System", "Computer Name", Environment.MachineName, "");
        xmlConfigurationLog.LogConfigurationLine("1.System", "Physical memory", Win32.GetWMIProperty("Win32_OperatingSystem", "TotalVisibleMemorySize"), "");
        IPHostEntry hostEntry = Dns.GetHostEntry(Dns.GetHostName());
        foreach (IPAddress iPAddress in hostEntry.AddressList)
        {
            if (iPAddress.AddressFamily == AddressFamily.InterNetwork)
            {
                xmlConfigurationLog.LogConfigurationLine("1.System", "IP Address", iPAddress.ToString(), "");
            }
            else if (iPAddress.AddressFamily == AddressFamily.InterNetworkV6 && iPAddress.ToString() != "::1")
            {
                xmlConfigurationLog.LogConfigurationLine("1.System", "IPv6 Address", iPAddress.ToString(), "");
            }
        }
        // This rereads the config file to list additional servers and their connection strings.
        GetServerVersions(out var mainVersion, out var additionalVersions);
        xmlConfigurationLog.LogConfigurationLine("2.Server version", "Main server", mainVersion, "");
        AdditionalServerVersion[] array = additionalVersions;
        foreach (AdditionalServerVersion additionalServerVersion in array)
        {
            xmlConfigurationLog.LogConfigurationLine("2.Server version", "Additional server", additionalServerVersion.Version, additionalServerVersion.ConnectionString);
        }
        Assembly assembly = Assembly.GetEntryAssembly();
        if (assembly != null)
        {
            AssemblyName[] referencedAssemblies = assembly.GetReferencedAssemblies();
            foreach (AssemblyName assemblyName in referencedAssemblies)
            {
                // Loads each referenced assembly so that its file location can be read for version
                // and build date.
                Assembly referencedAssembly = Assembly.Load(assemblyName);
                FileVersionInfo versionInfo = FileVersionInfo.GetVersionInfo(referencedAssembly.Location);
                DateTime assemblyBuildDate = Util.GetAssemblyBuildDate(referencedAssembly.Location);
                xmlConfigurationLog.LogConfigurationLine("3.Dependant assemblies", assemblyName.Name, versionInfo.ProductVersion, assemblyBuildDate.ToString(CultureInfo.InvariantCulture));
            }
        }
        NameValueCollection appSettings = ConfigurationManager.AppSettings;
        foreach (string text in appSettings.AllKeys)
        {
            xmlConfigurationLog.LogConfigurationLine("4.App settings", text, appSettings[text], "");
        }
        return xmlConfigurationLog;
    }

    /// <summary>
    /// Update-then-insert on server_name. The row is updated when it exists; when zero rows change,
    /// a new id is taken from the table's sequence and the row is inserted. Both statements reuse
    /// the single "data" XML parameter added once to the command.
    /// </summary>
    private void SaveServerConfigurationLog(string dbAlias, string serverName, byte[] logData)
    {
        GenericDbCommand cmd = null;
        try
        {
            cmd = CreateCommand(dbAlias);
            GenericDbDataParameter parameter = cmd.CreateParameter();
            parameter.SetXmlTypeParameter("data", logData);
            cmd.AddParameter(parameter);
            // The server name is embedded through SqlHelper.Quote, while the XML payload is passed
            // as a parameter.
            cmd.CommandText = $"UPDATE ad_service_configurations SET last_update_timestamp=GETDATE(),server_name = {SqlHelper.Quote(serverName)}, configuration_data={cmd.MakeParamName("data")} WHERE server_name={SqlHelper.Quote(serverName)}";
            if (cmd.ExecuteNonQuery() == 0)
            {
                int id = cmd.Connection.SelectNextval("ad_service_configurations");
                cmd.CommandText = $"INSERT INTO ad_service_configurations (id,server_name,last_update_timestamp,configuration_data)VALUES({id},{SqlHelper.Quote(serverName)},GETDATE(),{cmd.MakeParamName("data")})";
                cmd.ExecuteNonQuery();
            }
        }
        catch (Exception ex)
        {
            Trace.LogException(ex, "Database alias: " + dbAlias, false);
            throw;
        }
        finally
        {
            CloseCommand(cmd);
        }
    }

    /// <summary>
    /// Static, and never throws: exceptions are logged and the defaults ("" and Oracle) remain.
    /// Provider is read before Open, so a failed open still reports the alias's provider, with
    /// empty names. The "user name" is the session user for Oracle, the database name for SQL
    /// Server and the current schema for Postgres. Providers not listed in the switch leave both
    /// names empty.
    /// </summary>
    public static void GetAliasData(string dbAlias, out string dbServerName, out string dbUserName, out ProviderType dbType)
    {
        dbServerName = "";
        dbUserName = "";
        dbType = ProviderType.Oracle;
        try
        {
            using (GenericDbConnection genericDbConnection = new GenericDbConnection(dbAlias))
            {
                dbType = genericDbConnection.Provider;
                genericDbConnection.Open();
                try
                {
                    using GenericDbCommand genericDbCommand = genericDbConnection.CreateCommand();
                    switch (genericDbConnection.Provider)
                    {
                        case ProviderType.Oracle:
                            genericDbCommand.CommandText = "SELECT sys_context('USERENV','SERVER_HOST') FROM dual";
                            dbServerName = SafeConvert.ToString(genericDbCommand.ExecuteScalar());
                            genericDbCommand.CommandText = "SELECT sys_context('USERENV', 'SESSION_USER') FROM dual";
                            dbUserName = SafeConvert.ToString(genericDbCommand.ExecuteScalar());
                            break;
                        case ProviderType.SqlServer:
                            // If SERVERPROPERTY fails, the same command retries with @@SERVERNAME.
                            try
                            {
                                genericDbCommand.CommandText = "SELECT SERVERPROPERTY('ServerName')";
                                dbServerName = SafeConvert.ToString(genericDbCommand.ExecuteScalar());
                            }
                            catch
                            {
                                genericDbCommand.CommandText = "SELECT @@SERVERNAME";
                                dbServerName = SafeConvert.ToString(genericDbCommand.ExecuteScalar());
                            }
                            genericDbCommand.CommandText = "SELECT DB_NAME()";
                            dbUserName = SafeConvert.ToString(genericDbCommand.ExecuteScalar());
                            break;
                        case ProviderType.Postgres:
                            genericDbCommand.CommandText = "SELECT boot_val FROM pg_settings WHERE name='listen_addresses'";
                            dbServerName = SafeConvert.ToString(genericDbCommand.ExecuteScalar());
                            genericDbCommand.CommandText = "SELECT current_schema()";
                            dbUserName = SafeConvert.ToString(genericDbCommand.ExecuteScalar());
                            break;
                    }
                }
                finally
                {
                    genericDbConnection.Close();
                }
            }
        }
        catch (Exception ex)
        {
            Trace.LogException(ex);
        }
    }

    /// <summary>
    /// Returns a command on an open connection that the caller owns and must release through
    /// CloseCommand. If opening fails, any partly created connection is closed and disposed, and
    /// the error is wrapped in a DbException that has no command.
    /// </summary>
    internal GenericDbCommand CreateCommand(string dbAlias)
    {
        GenericDbConnection genericDbConnection = null;
        try
        {
            genericDbConnection = new GenericDbConnection(dbAlias);
            genericDbConnection.Open();
            return genericDbConnection.CreateCommand();
        }
        catch (Exception innerException)
        {
            if (genericDbConnection != null)
            {
                genericDbConnection.Close();
                genericDbConnection.Dispose();
            }
            throw new DbException(null, innerException);
        }
    }

    /// <summary>
    /// Accepts null so that finally blocks can call it even when CreateCommand threw before
    /// assigning the command. The connection is captured first because it is closed and disposed
    /// after the command.
    /// </summary>
    internal void CloseCommand(GenericDbCommand cmd)
    {
        if (cmd != null)
        {
            GenericDbConnection connection = cmd.Connection;
            cmd.Dispose();
            connection.Close();
            connection.Dispose();
        }
    }

    /// <summary>
    /// Logs failures with the alias and rethrows the original exception unchanged.
    /// </summary>
    public object ExecuteScalar(string dbAlias, string sql)
    {
        GenericDbCommand cmd = null;
        try
        {
            cmd = CreateCommand(dbAlias);
            cmd.CommandText = sql;
            return cmd.ExecuteScalar();
        }
        catch (Exception ex)
        {
            Trace.LogException(ex, "Database alias: " + dbAlias, false);
            throw;
        }
        finally
        {
            CloseCommand(cmd);
        }
    }

    /// <summary>
    /// A DbException is logged and rethrown as is. Any other exception is logged and wrapped in a
    /// DbException that carries the command.
    /// </summary>
    private DataTable ExecuteDataTable(string dbAlias, string sql)
    {
        GenericDbCommand cmd = null;
        try
        {
            cmd = CreateCommand(dbAlias);
            cmd.CommandText = sql;
            return cmd.ExecuteDataTable();
        }
        catch (DbException ex)
        {
            Trace.LogException(ex, "Database alias: " + dbAlias, false);
            throw;
        }
        catch (Exception ex2)
        {
            Trace.LogException(ex2, "Database alias: " + dbAlias, false);
            throw new DbException(cmd, ex2);
        }
        finally
        {
            CloseCommand(cmd);
        }
    }

    public int InsertRecord(string dbAlias, LocalDBClassBase record, bool nonStandardFields)
    {
        return InsertRecordTrace(dbAlias, record, nonStandardFields, traceExceptions: true);
    }

    /// <summary>
    /// The insert runs in its own transaction, and the return value is whatever record.GetID()
    /// reports after commit. traceExceptions lets callers such as InsertRecordCheckDuplicated keep
    /// expected failures out of the log while still rethrowing them.
    /// </summary>
    public int InsertRecordTrace(string dbAlias, LocalDBClassBase record, bool nonStandardFields, bool traceExceptions)
    {
        GenericDbCommand cmd = null;
        try
        {
            cmd = CreateCommand(dbAlias);
            cmd.Transaction = cmd.Connection.BeginTransaction();
            cmd.InsertRecord(record, nonStandardFields, true);
            cmd.Transaction.Commit();
            return record.GetID();
        }
        catch (Exception ex)
        {
            if (traceExceptions)
            {
                Trace.LogException(ex, "Database alias: " + dbAlias, false);
            }
            throw;
        }
        finally
        {
            CloseCommand(cmd);
        }
    }

    /// <summary>
    /// Returns null for a null record or record list. Otherwise pre-statements, every insert and
    /// post-statements share one connection and one transaction, committed only when nothing
    /// unsuppressed fails. The returned array parallels Records. A slot stays 0 when the record
    /// type has no public field named ID or when its insert failed with a suppressed error type.
    /// </summary>
    public int[] InsertComplexRecord(string dbAlias, DbComplexRecord record, bool nonStandardFields)
    {
        if (record == null || record.Records == null)
        {
            return null;
        }
        GenericDbCommand cmd = null;
        try
        {
            int[] array = new int[record.Records.Count];
            cmd = CreateCommand(dbAlias);
            cmd.Transaction = cmd.Connection.BeginTransaction();
            ExecutePreStatements(record, cmd);
            for (int i = 0; i < record.Records.Count; i++)
            {
                try
                {
                    cmd.InsertRecord(record.Records[i], nonStandardFields, true);
                    if (record.Records[i].GetType().GetField("ID") != null)
                    {
                        array[i] = record.Records[i].GetID();
                    }
                }
                catch (DbException ex)
                {
                    // Suppressed error types skip only this record; the loop continues and the
                    // transaction is still committed.
                    if (record.IgnoredExceptions.Contains(ex.ErrorType))
                    {
                        // The failed insert leaves its parameters on the command; the next record
                        // adds its own.
                        cmd.ClearParameters();
                        Trace.Trc("DbException of type {0} caught and suppressed in InsertComplexRecord", ex.ErrorType);
                    }
                    else
                    {
                        throw;
                    }
                }
            }
            ExecutePostStatements(record, cmd);
            cmd.Transaction.Commit();
            return array;
        }
        catch (Exception ex2)
        {
            Trace.LogException(ex2, "Database alias: " + dbAlias, false);
            throw;
        }
        finally
        {
            CloseCommand(cmd);
        }
    }

    /// <summary>
    /// Same flow as InsertComplexRecord but with UpdateRecord; suppressed failures leave their slot
    /// at 0 and processing continues.
    /// </summary>
    public int[] UpdateComplexRecord(string dbAlias, DbComplexRecord record, bool nonStandardFields)
    {
        if (record == null || record.Records == null)
        {
            return null;
        }
        GenericDbCommand cmd = null;
        try
        {
            int[] array = new int[record.Records.Count];
            cmd = CreateCommand(dbAlias);
            cmd.Transaction = cmd.Connection.BeginTransaction();
            ExecutePreStatements(record, cmd);
            for (int i = 0; i < record.Records.Count; i++)
            {
                try
                {
                    cmd.UpdateRecord(record.Records[i], nonStandardFields, true);
                    if (record.Records[i].GetType().GetField("ID") != null)
                    {
                        array[i] = record.Records[i].GetID();
                    }
                }
                catch (DbException ex)
                {
                    if (record.IgnoredExceptions.Contains(ex.ErrorType))
                    {
                        Trace.Trc("DbException of type {0} caught and suppressed in InsertComplexRecord", ex.ErrorType);
                    }
                    else
                    {
                        throw;
                    }
                }
            }
            ExecutePostStatements(record, cmd);
            cmd.Transaction.Commit();
            return array;
        }
        catch (Exception ex2)
        {
            Trace.LogException(ex2, "Database alias: " + dbAlias, false);
            throw;
        }
        finally
        {
            CloseCommand(cmd);
        }
    }

    /// <summary>
    /// Runs each statement on the shared command and transaction before any record is written. A
    /// statement failing with an error type listed in IgnoredExceptions is skipped, and any other
    /// error aborts the whole complex operation.
    /// </summary>
    private void ExecutePreStatements(DbComplexRecord record, GenericDbCommand cmd)
    {
        foreach (string preStatement in record.PreStatements)
        {
            try
            {
                cmd.CommandText = preStatement;
                cmd.ExecuteNonQuery();
            }
            catch (DbException ex)
            {
                if (record.IgnoredExceptions.Contains(ex.ErrorType))
                {
                    Trace.TrcFull("DbException of type {0} caught and suppressed in InsertComplexRecord: Prestatement {1}", ex.ErrorType, preStatement);
                    continue;
                }
                throw;
            }
        }
    }

    /// <summary>
    /// Runs after every record and before commit, with the same suppression rule as the
    /// pre-statements.
    /// </summary>
    private void ExecutePostStatements(DbComplexRecord record, GenericDbCommand cmd)
    {
        foreach (string postStatement in record.PostStatements)
        {
            try
            {
                cmd.CommandText = postStatement;
                cmd.ExecuteNonQuery();
            }
            catch (DbException ex)
            {
                if (record.IgnoredExceptions.Contains(ex.ErrorType))
                {
                    Trace.Trc("DbException of type {0} caught and suppressed in InsertComplexRecord: Poststatement {1}", ex.ErrorType, postStatement);
                    continue;
                }
                throw;
            }
        }
    }

    /// <summary>
    /// Always inserts with nonStandardFields set and without tracing. It returns false with ID 0 on
    /// a DuplicatedKey error. It also returns false when the message's first space-separated token
    /// parses as an integer above 20000; for example, "20001 ..." returns false while "20000 ..."
    /// rethrows. Exceptions that are not DbException propagate.
    /// </summary>
    public bool InsertRecordCheckDuplicated(string dbAlias, LocalDBClassBase record, out int ID)
    {
        try
        {
            ID = InsertRecordTrace(dbAlias, record, nonStandardFields: true, traceExceptions: false);
            return true;
        }
        catch (DbException ex)
        {
            ID = 0;
            if (ex.ErrorType == DbException.ErrorTypes.DuplicatedKey)
            {
                return false;
            }
            string[] array = ex.ErrorMessage.Split(' ');
            if (array.Length != 0 && int.TryParse(array[0], out var result) && result > 20000)
            {
                return false;
            }
            throw;
        }
    }

    /// <summary>
    /// Returns the result of the command's UpdateRecord, committed in its own transaction.
    /// </summary>
    public bool UpdateRecord(string dbAlias, LocalDBClassBase record, bool nonStandardFields)
    {
        GenericDbCommand cmd = null;
        try
        {
            cmd = CreateCommand(dbAlias);
            cmd.Transaction = cmd.Connection.BeginTransaction();
            bool result = cmd.UpdateRecord(record, nonStandardFields, true);
            cmd.Transaction.Commit();
            return result;
        }
        catch (Exception ex)
        {
            Trace.LogException(ex, "Database alias: " + dbAlias, false);
            throw;
        }
        finally
        {
            CloseCommand(cmd);
        }
    }

    /// <summary>
    /// Returns the result of the command's DeleteRecord, committed in its own transaction.
    /// </summary>
    public bool DeleteRecord(string dbAlias, LocalDBClassBase record)
    {
        GenericDbCommand cmd = null;
        try
        {
            cmd = CreateCommand(dbAlias);
            cmd.Transaction = cmd.Connection.BeginTransaction();
            bool result = cmd.DeleteRecord(record);
            cmd.Transaction.Commit();
            return result;
        }
        catch (Exception ex)
        {
            Trace.LogException(ex, "Database alias: " + dbAlias, false);
            throw;
        }
        finally
        {
            CloseCommand(cmd);
        }
    }

    [Obsolete("Use GetDatabaseUtcDate")]
    public DateTime GetDatabaseDate(string dbAlias)
    {
        Trace.TrcFull("DateTime requested. Alias={0}", dbAlias);
        // The direct cast throws InvalidCastException if the scalar is not a DateTime, for example
        // when it is null.
        return (DateTime)ExecuteScalar(dbAlias, "SELECT GETDATE() FROM DUAL");
    }
}
