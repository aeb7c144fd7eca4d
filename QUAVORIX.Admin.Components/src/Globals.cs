using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Resources;
using System.Runtime.Serialization.Formatters.Binary;
using System.ServiceModel;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraBars.Ribbon;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.ColorPick.Picker;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraLayout;
using DevExpress.XtraPrinting;
using DevExpress.XtraReports.UI;
using QUAVORIX.Admin.Server;
using QUAVORIX.Admin.Server.Authentication;
using QUAVORIX.Core.Debug;
using QUAVORIX.Compression;
using QUAVORIX.DbHelper;
using QUAVORIX.SharedData.DbData;
using QUAVORIX.SharedData.Licensing;
using QUAVORIX.SharedLogic;
using QUAVORIX.Translation;
using QUAVORIX.Utilities;
using Trace = QUAVORIX.Core.Debug.Trace;
using ConnectionParameters = QUAVORIX.Utilities.ConnectionParameters;

//--------------------------------------------------------------------

namespace QUAVORIX.Admin.Components {
  /// <summary>
  /// Summary description for Globals.
  /// </summary>
  public static class Globals {
    #region Global basic properties

    private static string baseDirectory;

    public static string BaseDirectory {
      get {
        if (baseDirectory != null && !baseDirectory.EndsWith("\\"))
          return baseDirectory + "\\";
        else
          return baseDirectory;
      }

      set
      { baseDirectory = value; }
    }

    [Obsolete("Temporary parameter for using the new persistence layer while still in development.")]
    public static bool UsePersistencePrototype { get; set; }

    /// <summary>
    /// True when report layouts may be designed in this Admin: report windows then show their
    /// layout choice and page orientation. Off unless the start turns it on.
    /// </summary>
    public static bool ParamDesignReportEdit { get; set; }
    public static string IniFileName;
    public static string HelpFile;
    public static string ExternalHelpURL;

    public static bool StopApplication { get; } = false;
    public static AssemblyValidator AV = new AssemblyValidator();
    static bool licenseValid = true;
    #endregion

    #region Common fields for plugins
    public class PluginInfo {
      public Assembly Assembly;
      public string Version;
      public string FullFileName;
      public string LicensedModuleID;
      public bool ForceModuleUnload;
      public bool IsSubjectToLicense => !string.IsNullOrEmpty(LicensedModuleID);
      public string ForceModuleUnloadMessage = "";
      public Dictionary<string, PluginInfoMenuDetail> PluginMenuItems = new Dictionary<string, PluginInfoMenuDetail>();
      public List<object> RegisteredEventCatchers = new List<object>();
    }
    public class PluginInfoMenuDetail {
      public DevExpress.XtraBars.BarSubItem MenuBar;
      public DevExpress.XtraBars.BarItemLink FormMenuLink;
      public DevExpress.XtraBars.BarItem ReplacedMenuItem;
    }
    public static ResourceManager FlagResourceManager {
      get {
        return _flagResourceManager;
      }
    }
    public static readonly Dictionary<string, PluginInfo> PluginInfos = new Dictionary<string, PluginInfo>();
    private static ResourceManager _flagResourceManager = new ResourceManager(typeof(QUAVORIX.Admin.Components.Properties.Flags));
    #endregion

    #region Server connection
    static private IAdminDbAccess server;
    static string serverUri;
    static string dbAlias;

    static ProviderType? dbType;
    static string dbServerVersion;

    public static IAdminDbAccess Server {
      get {
        if (server == null || AdminConnectionHelper.AdminDbAccessFactory == null) {
          return server;
        }

        // We have a server connection, but it failed, so a new connection must be created
        if (((ICommunicationObject)server).State == CommunicationState.Faulted) {
          ((ICommunicationObject)server).Abort();
          server = AdminConnectionHelper.AdminDbAccessFactory.CreateChannel();
        }

        return server;
      }
    }

    public static string ServerUri { get { return serverUri; } }

    public static string DbAlias { get { return dbAlias; } }

    public static ProviderType DbProviderType {
      get {
        if (dbType == null)
          dbType = Server.GetProviderType(dbAlias);
        return (ProviderType)dbType;
      }
    }

    public static string DbServerVersion {
      get {
        if (dbServerVersion == null) {
          switch (DbProviderType) {
          case ProviderType.Postgres:
            dbServerVersion = (string)Server.ExecuteScalar(dbAlias, "SHOW server_version");
            break;
          case ProviderType.SqlServer:
            dbServerVersion = (string)Server.ExecuteScalar(dbAlias, "SELECT SERVERPROPERTY('productversion')");
            break;
          case ProviderType.Oracle:
            dbServerVersion = (string)Server.ExecuteScalar(dbAlias, "SELECT version FROM product_component_version WHERE product LIKE 'Oracle Database%'");
            break;
          }
        }
        return dbServerVersion;
      }
    }
    public static string ClipboardCellDelimiter { get; set; } = "\t";
    #region DB access functions

    // record -----------------------------------------------------------

    /// <summary>
    /// Insert a record into the database and update the record variable with the coded values
    /// and possibly the generated ID.
    /// </summary>
    /// <param name="record">Record to be inserted</param>
    /// <param name="getID">Whether the ID should be retrieved after the insert</param>
    public static void InsertRecord(ref DbDataRecord record, bool getID = true) {
      int operatorID = (Operator != null) ? Operator.ID : 0;
      Server.InsertRecord(DbAlias, operatorID, Environment.MachineName, ref record, getID, AuthenticatedUserUsername);
    }

    /// <summary>
    /// Execute the query and returns the result as a DbDataRecord. 
    /// If the query did not return any records, null is returned.
    /// If the query returned more than one record, only the first one is returned.
    /// </summary>
    /// <param name="tableName">Table to select the record from</param>
    /// <param name="recordID">ID of the record to be selected</param>
    /// <returns>The selected record or null</returns>
    public static DbDataRecord SelectRecord(string tableName, int recordID) {
      return SelectRecord(tableName, recordID, "ID");
    }

    /// <summary>
    /// Execute the query and returns the result as a DbDataRecord. 
    /// If the query did not return any records, null is returned.
    /// If the query returned more than one record, only the first one is returned.
    /// </summary>
    /// <param name="tableName">Table to select the record from</param>
    /// <param name="recordID">ID of the record to be selected</param>
    /// <param name="primaryKeyFieldName"></param>
    /// <returns>The selected record or null</returns>
    public static DbDataRecord SelectRecord(string tableName, int recordID, string primaryKeyFieldName) {
      return SelectRecord(string.Format("SELECT * FROM {0} WHERE {1}={2}", tableName, primaryKeyFieldName, recordID));
    }

    /// <summary>
    /// Execute the query and returns the result as a DbDataRecord. 
    /// If the query did not return any records, null is returned.
    /// If the query returned more than one record, only the first one is returned.
    /// </summary>
    /// <param name="sql">SQL statement</param>
    /// <returns>The selected record or null</returns>
    public static DbDataRecord SelectRecord(string sql) {
      DbDataTable table = SelectTable(sql);

      return (table.RecordCount > 0) ? table.GetRecord(0) : null;
    }

    // table  -----------------------------------------------------------

    /// <summary>
    /// Runs the SQL statement and returns the data in the result as samples for use in fields.
    /// If multiple tables are returned only the first one is used.
    /// To select more tables, use QueryCollection with the overload of this method.
    /// </summary>
    /// <param name="sql"></param>
    public static DbDataTable SelectTable(string sql) {
      var parser = new SqlParser(sql);
      return SelectTable(parser.TableName, sql);
    }

    /// <summary>
    /// Runs the SQL statement and returns the data in the result as samples for use in fields.
    /// If multiple tables are returned only the first one is used.
    /// To select more tables, use QueryCollection with the overload of this method.
    /// </summary>
    /// <param name="tableName"></param>
    /// <param name="sql"></param>
    public static DbDataTable SelectTable(string tableName, string sql) {
      var queries = new QueryCollection();
      queries.AddQuery(tableName, sql);
      var dataset = new CompactDataset(Server.SelectCompactDataset(DbAlias, queries.GetXml()));
      return dataset.GetDbDataTable(tableName);
    }

    public static System.Data.DataTable SelectDataTable(string sql) {
      DbDataTable dbDataTable = SelectTable(sql);
      System.Data.DataTable dataTable = new System.Data.DataTable(dbDataTable.DbTableName);
      for (int i = 0; i < dbDataTable.FieldCount; i++) {
        DataColumn c = new DataColumn(dbDataTable.FieldName(i), dbDataTable.FieldType(i));
        dataTable.Columns.Add(c);
      }
      foreach (DbDataRecord r in dbDataTable)
      {
        System.Data.DataRow Row = dataTable.NewRow();
        for (int i = 0; i < r.FieldCount; i++) {
          Row[i] = r.GetField(i).OriginalValue;
        }
        dataTable.Rows.Add(Row);
      }
      return dataTable;
    }

    /// <summary>
    /// Verändert einen Datensatz in der Datenbank.
    /// </summary>
    /// <param name="record">Der zu verändernde Datensatz als DRecord</param>
    public static void UpdateRecord(ref DbDataRecord record) {
      int operatorID = Operator == null ? 0 : Operator.ID;
      List<DbDataTable> orginalTables = new List<DbDataTable>();
      try {
        orginalTables = record.DetachOriginalChildTables();
        Server.UpdateRecord(DbAlias, operatorID, Environment.MachineName, ref record, AuthenticatedUserUsername);
      } catch (Exception ex) {
        record.AttachOriginalChildTables(orginalTables);
        throw;
      }
    }

    /// <summary>
    /// Sends a whole DbDataTable to the Server and stores it in the Archive.
    /// </summary>
    /// <param name="table">The table to be sotored</param>
    public static void UpdateTable(byte[] table) {
      int operatorID = Operator == null ? 0 : Operator.ID;
      Server.UpdateCompressedTable(dbAlias, operatorID, Environment.MachineName, table, AuthenticatedUserUsername);
    }

    /// <summary>
    /// Sends a whole DbDataTable to the Server and stores it in the Archive.
    /// </summary>
    /// <param name="table">The table to be sotored</param>
    public static void UpdateTable(DbDataTable table) {
      int operatorID = Operator == null ? 0 : Operator.ID;
      Server.UpdateTable(DbAlias, operatorID, Environment.MachineName, table, AuthenticatedUserUsername);
    }

    // delete  ----------------------------------------------------------

    /// <summary>
    /// Deletes a single record from the database.
    /// </summary>
    /// <param name="record">The record to be deleted</param>
    /// <returns>The number of confirmed deletions (0 or 1)</returns>
    public static int DeleteRecord(DbDataRecord record) {
      int operatorID = Operator == null ? 0 : Operator.ID;
      return Server.DeleteRecord(DbAlias, operatorID, Environment.MachineName, record, AuthenticatedUserUsername);
    }

    // mulitple ---------------------------------------------------------

    public static byte[] GetCompressedLookupValues(string sql) {
      bool partialData;
      int numRecords;
      return server.GetCompressedLookupValues(DbAlias, sql, int.MaxValue, out partialData, out numRecords);
    }

    public static byte[] GetCompressedLookupValues(string sql, out int numRecords) {
      bool partialData;
      return server.GetCompressedLookupValues(DbAlias, sql, int.MaxValue, out partialData, out numRecords);
    }

    public static byte[] GetCompressedLookupValues(string sql, int maxRecords, out bool partialData,
                                                   out int numRecords) {
      return server.GetCompressedLookupValues(DbAlias, sql, maxRecords, out partialData, out numRecords);
    }

    #endregion
    #endregion
    #region get cache info
    public static string AuthenticatedUserUsername => (AuthenticatedUser is null) ? null : AuthenticatedUser.User;
    public const string CacheFileName_DataStructures = "DataStructures";
    #endregion
    #region Server connection. Static client info (eg workstations when offline)
    public static bool Offline;
    public static bool ReadOnlyDatabase;
    //Defining Servername,Port and https/http 
    static ConnectionParameters connectionParameter;
    public static bool BatchMode;
    public static DbDataRecord Operator;
    public static AuthenticationLoginData AuthenticatedUser;

    [Obsolete("Obsolete from version 4.5.13, use ConnectionParameter.ConnectionString")]
    public static string ConnectString {
      get {
        if (ConnectionParameter == null)
          return string.Empty;
        else
          return ConnectionParameter.ConnectionString;
      }
      set {
        ConnectionParameter = new ConnectionParameters(value);
      }
    }

    public static ConnectionParameters ConnectionParameter {
      get { return connectionParameter; }
      set {
        connectionParameter = value;
        ServerConnectionTypes ConnectionType;
        AdminConnectionHelper.CreateAdminServerObject(connectionParameter, out server, out ConnectionType, out dbAlias);
      }
    }

    /// <summary>
    /// Termporary!: Emergency solution to try to ping configuration_restart on failed connection.
    /// </summary>
    /// <returns>Success of reconnection</returns>
    public static bool ModifyProtocolConnection() {
      ConnectionParameters connectionParameters = ConnectionParameter;
      if (Offline || string.IsNullOrWhiteSpace(connectionParameters.ConnectionString))
        return false;
      string assembledConnection = "";
      string hostname = GetClientIdentifier(Environment.MachineName, connectionParameters.ConnectionString);
      string sqlDeleteNotExecutedChanged = string.Format("DELETE FROM ad_connections_changes WHERE client_identifier = {0}", SqlHelper.Quote(hostname));
      string sqlSelectNotExecutedChanged = string.Format("SELECT protocol, host, port, url FROM ad_connections_changes WHERE client_identifier = {0}", SqlHelper.Quote(hostname));
      try {
        if (!UriHelper.ConvertConnection(SelectDataTable(sqlSelectNotExecutedChanged), connectionParameters.ConnectionString, ref assembledConnection))
          return false;

        // The connection string can remain the same if executed on the management server where a "Localhost" to access the Serever is used
        if (connectionParameters.ConnectionString.ToLower() != assembledConnection) {
          Trace.Trc("ConnectToServer. Try a connection by the connection string : {0}", assembledConnection);
          ConnectionParameters newConnectionParameters = new ConnectionParameters(assembledConnection);
          string host;
          bool ssl;
          int port;
          string normalizedDbAlias;
          UriHelper.NomalizeConnectionString(newConnectionParameters.ConnectionString, out normalizedDbAlias, out host, out ssl, out port);

          IAdminDbAccess newAdminDbAccess;
          ServerConnectionTypes ConnectionType;
          string newDbAlias;
          AdminConnectionHelper.CreateAdminServerObject(newConnectionParameters, out newAdminDbAccess, out ConnectionType, out newDbAlias);
          newAdminDbAccess.Ping(normalizedDbAlias); // To interupt the connection has to be established


          if (ReplaceIniFileConnection(connectionParameters.ConnectionString, assembledConnection)) {
            newAdminDbAccess.ExecuteSql(normalizedDbAlias, sqlDeleteNotExecutedChanged);
            ConnectionParameter = newConnectionParameters;
            newAdminDbAccess.Ping(DbAlias); // To interupt the connection has to be established
            return true;
          } else {
            Trace.Trc("Changed connection : Ini not changed");
            ConnectionParameter = connectionParameters; // Is necessary!otherwise the counter in the Admin-Server will remain -1
          }
        } else {
          // Update the connection
          Server.ExecuteSql(DbAlias, sqlDeleteNotExecutedChanged);
        }
        Trace.Trc("Changed connection from: {0} to: {1}", connectionParameters.ConnectionString, assembledConnection);
      } catch (Exception exEx) {
        if (exEx is AggregateException) {
          Exception be = new Exception(string.Empty, exEx.InnerException);
          for (; be.InnerException != null; be = be.InnerException) { }
          if (be is System.Net.Sockets.SocketException) {
            System.Net.Sockets.SocketException sEx = be as System.Net.Sockets.SocketException;
            Trace.Trc(sEx.Message + " - " + "SocketErrorCode" + ":" + sEx.SocketErrorCode + ".");
            return false;
          } else if (be is System.Security.Authentication.AuthenticationException) {
            System.Security.Authentication.AuthenticationException saEx = be as System.Security.Authentication.AuthenticationException;
            Trace.Trc(saEx.Message + " - " + "Message:" + saEx.Message + ".");
            return false;
          }
        } else {
          ApplicationException aEx = exEx as ApplicationException;
          if (aEx != null) {
            JWTRequestException caEx = aEx.InnerException as JWTRequestException;
            if (caEx != null) {
              Trace.Trc(caEx.Message + " - " + "PayloadError:" + caEx.PayloadError + ".");
            } else {
              Trace.Trc(aEx.Message ?? "");
            }
          } else {
            // Revert connection
            ConnectionParameter = connectionParameters;
            Trace.Trc("ConnectToServer failed: {0}", assembledConnection);
          }
        }
      }
      return false;
    }

    private static bool ReplaceIniFileConnection(string oldConnection, string newConnection) {
      try {
        return IniValue.ReplaceInFile(IniFileName, oldConnection.ToString(), newConnection.ToString());
      } catch (Exception ex) {
        Trace.LogException(ex);
      }
      return false;
    }

    public static bool RefreshServerVersion(ConnectionParameters mainConnectionParameter = null) {
      Trace.Trc("RefreshServerVersion");
      GenericAdditionalServerVersion[] additionalServerVersions;
      try {
        string versionNow;
        server.GetRunningServerVersions(out versionNow, out additionalServerVersions);
        AdminServerVersion = new QUAVORIXVersion(versionNow);
      } catch (Exception exPri) {
        Trace.Log("**** Unable to check primary server versions:\n{0}", exPri.Message);
        return false;
      }

      if (!AdminServerVersion.Equals(SoftwareVersion, 2, true)) {
        Trace.Log("**** VERSION MISMATCH. Server version: {0}, Admin version: {1}", AdminServerVersion.ToString(2, true), SoftwareVersion.ToString(2, true));

        foreach (var additionalVersion in additionalServerVersions) {
          // Alternative server found
          QUAVORIXVersion testVersion = new QUAVORIXVersion(additionalVersion.Version);
          if (testVersion.Equals(SoftwareVersion, 2, true)) {
            // Matching admin server found
            additionalVersion.ConnectionString = additionalVersion.ConnectionString.Replace("*", UriHelper.GetHostname(ConnectionParameter.ConnectionString));
            Trace.Log("**** Alternative version found: Redirecting to {0}, version {1}", additionalVersion.ConnectionString, testVersion.ToString(2, true));
            ConnectionParameter = new ConnectionParameters(dbAlias + "@" + additionalVersion.ConnectionString, mainConnectionParameter);
            try {
              string newServerVers;
              GenericAdditionalServerVersion[] savRes;
              server.GetRunningServerVersions(out newServerVers, out savRes);
              AdminServerVersion = new QUAVORIXVersion(newServerVers);
            } catch (Exception exDual) {
              Trace.Log("**** Unable to check secondary server versions:\n{0}", exDual.Message);
            }
            break;
          }
        }
      }
      return true;
    }

    public static QUAVORIXVersion AdminServerVersion {
      get; private set;
    }

    public static string AdminVersion {
      get {
        return SoftwareVersion.ToString();
      }
    }

    /// <summary>
    /// Holds the version from this _product_
    /// </summary>
    public static QUAVORIXVersion SoftwareVersion {
      get {
        if (_softwareVersion == null) {
          Assembly asm = Assembly.GetEntryAssembly();
          if (asm != null)
            _softwareVersion = new QUAVORIXVersion(FileVersionInfo.GetVersionInfo(asm.Location).ProductVersion);
          else
            _softwareVersion = new QUAVORIXVersion(); // zero versions allowed to make us compatible with everything
        }
        return _softwareVersion;
      }
    }
    static QUAVORIXVersion _softwareVersion;
    #endregion
    #region access to languages

    private static readonly string[] translatedProperties = new[]
    { "Text", "MenuText", "Caption", "Summary.FormatString", "ToolTip", "Hint", "MenuCaption" };

    #endregion
    #region add plugin
    public static PluginInfo AddPlugin(Assembly assembly, string pluginVersion) {
      PluginInfo pluginInfo = null;
      try {
        string pluginName = assembly.GetName().Name;
        if (!PluginInfos.TryGetValue(pluginName, out pluginInfo)) {
          pluginInfo = new PluginInfo { Assembly = assembly, FullFileName = assembly.Location, Version = pluginVersion };
          PluginInfos.Add(pluginName, pluginInfo);
        }
      } catch {
      }
      return pluginInfo;
    }
    #endregion
    public static List<SupportedLanguage> Languages = new List<SupportedLanguage>();
    public static int MainMultilanguageLanguageID { get; private set; } = -1;


    #region cache read / write
    public static bool WriteCacheFile(string fileName, object o) {
      if (BaseDirectory == null) {
        Trace.Trc("WriteCacheFile: BaseDirectory is null");
        return false;
      }
      try {
        Directory.CreateDirectory(Path.Combine(BaseDirectory, "Cache"));

        BinaryFormatter bf = new BinaryFormatter();
        using (FileStream fs = new FileStream(Path.Combine(BaseDirectory, "Cache", fileName), FileMode.Create)) {
          bf.Serialize(fs, o);
        }
      } catch (Exception ex) {
        Trace.LogException(ex);
        return false;
      }
      return true;
    }

    public static object ReadCacheFile(string fileName) {
      if (BaseDirectory != null) {
        fileName = Path.Combine(BaseDirectory, "Cache", fileName);
        if (File.Exists(fileName)) {
          try {
            BinaryFormatter bf = new BinaryFormatter();
            using (FileStream fs = new FileStream(fileName, FileMode.Open, FileAccess.Read)) {
              return bf.Deserialize(fs);
            }
          } catch (Exception ex) {
            Trace.Trc("Read cache from file '" + fileName + "' failed: " + ex.Message + ". The cache will be recreated.");
            if (Trace.Configuration.Level == QUAVORIX.Core.Debug.Trace.TraceLevel.Verbose)
              Trace.LogException(ex);
          }
        }
      } else {
        Trace.Trc("ReadCacheFile: BaseDirectory is null");
      }
      return null;
    }
    #endregion
    #region cached structures

    private static StructuresCache cache;

    public static void InvalidateCacheFile() {
      try {
        File.Delete(Path.Combine(BaseDirectory, "Cache", CacheFileName_DataStructures));
        cache = null;
      } catch {
      }
    }

    private static void LoadCache() {
      if (cache == null) {
        // lade cache
        cache = (StructuresCache)ReadCacheFile(CacheFileName_DataStructures);

        // pruefe versionnr (ggf cache gueltig machen)
        List<string> pluginVersions = new List<string>();
        foreach (PluginInfo info in PluginInfos.Values) {
          pluginVersions.Add(info.Version);
        }
        if (cache != null && !cache.CheckVersion(AdminVersion, pluginVersions))
          cache = null;
      }
      if (cache == null) {
        // erzeuge neuen
        List<string> pluginVersions = new List<string>();
        foreach (PluginInfo info in PluginInfos.Values) {
          pluginVersions.Add(info.Version);
        }
        cache = new StructuresCache(AdminVersion, pluginVersions);
      }
    }

    private static void WriteCache() {
      if (cache.Modified && WriteCacheFile(CacheFileName_DataStructures, cache))
        cache.Modified = false;
    }

    /// <summary>
    /// Returns the table structure of table 'tableName
    /// </summary>
    public static TableStructure GetTableStructure(string tableName) {
      LoadCache();
      try {
        TableStructure val = cache.GetTableStructure(tableName);
        WriteCache();
        return val;
      } catch {
        InvalidateCacheFile();
        throw;
      }
    }

    /// <summary>
    /// Returns an empty table with structure suitable for the given SQL query.
    /// </summary>
    public static MemDataTable GetQueryStructure(string query) {
      LoadCache();
      try {
        MemDataTable val = cache.GetQueryStructure(query);
        WriteCache();
        return val;
      } catch {
        InvalidateCacheFile();
        throw;
      }
    }

    // from DataManagementServer ---------------------------

    internal static DbDataTable GetEmptyGridTable(string gridName) {
      LoadCache();
      return cache.GetEmptyGridTable(gridName);
    }

    internal static void AddEmptyGridTable(string gridName, DbDataTable table) {
      LoadCache();
      cache.AddEmptyGridTable(gridName, table);
      WriteCache();
    }

    internal static DbDataTable GetEmptyTable(string tableName) {
      LoadCache();
      DbDataTable val = cache.GetEmptyTable(tableName);
      WriteCache();
      return val;
    }

    public static IAdminForm GetFormData(Type formType) {
      LoadCache();
      try {
        IAdminForm form = cache.GetFormData(formType);
        WriteCache();
        return form;
      } catch {
        InvalidateCacheFile();
        throw;
      }
    }

    #endregion
    #region help context

    public static void ShowHelp(Form parent, Form form) {
      if (!string.IsNullOrEmpty(ExternalHelpURL)) {
        Process.Start(new ProcessStartInfo(ExternalHelpURL, ""));
      } else if (HelpFile != null) {
        if (form == null) {
          Trace.Trc("Help file {0} invoked with no topic", HelpFile);
          Help.ShowHelp(parent, HelpFile);
        } else {
          Trace.Trc("Help file {0} invoked with topic {1}", HelpFile, form.Name + ".htm");
          Help.ShowHelp(parent, HelpFile, HelpNavigator.Topic, form.Name + ".htm");
        }
      }
    }

    #endregion

    private static void TranslateProperty(object control, string targetLanguage, string propertyName,
                                          string fieldName, ref Dictionary<string, string> nativeValues) {
      if (control == null) return;
      if (control is String) return;
      if (control is SpinEdit)
        return; // do not change formatting - SpinEdit is a TextEdit derived class which we do not want to translate
      Type type = control.GetType();
      if (!type.IsClass) return;
      if (propertyName != "ToolTip") {
        if (control is DbComboBox || control is DbSearchComboBox || control is DbTextEdit || control is DbDateEdit || control is ColorEdit)
          // DbComboBox items are translated with special behaviour except Tooltips from the layout elements
          return;
      }
      MethodInfo mGet = null;
      int dotIndex = propertyName.IndexOf(".", StringComparison.Ordinal);
      if (dotIndex < 0)
        mGet = type.GetMethod("get_" + propertyName);
      else {
        string parentProperty = propertyName.Substring(0, dotIndex);
        propertyName = propertyName.Substring(dotIndex + 1);
        if (type.GetProperty(parentProperty) != null) {
          mGet = type.GetMethod("get_" + parentProperty);
          object parentObj = mGet.Invoke(control, new object[] { });
          if (parentObj != null)
            TranslateProperty(parentObj, targetLanguage, propertyName, fieldName, ref nativeValues);
          return;
        }
      }
      if (mGet != null) {
        MethodInfo mSet = type.GetMethod("set_" + propertyName);
        if (mSet != null) {
          object val = mGet.Invoke(control, new object[] { });
          if (val != null) {
            string sVal = val.ToString();
            // get/store native value under the control name and property name
            string nativeValueKey = fieldName + "." + propertyName;
            if (!nativeValues.ContainsKey(nativeValueKey))
              nativeValues[nativeValueKey] = sVal;
            else
              sVal = nativeValues[nativeValueKey]; // get the native value - is only set if not empty

            if (sVal != "") {
              sVal = Trl.TL(sVal, targetLanguage);
              mSet.Invoke(control, new object[] { sVal });
            }
          }
        }
      }
    }

    public static DbDataTable GetFieldPermission(string formName) {
      if (FieldPermissionValues == null) {
        return new DbDataTable();
      }
      DbDataTable table = new DbDataTable("field_permissions");
      foreach (DbDataRecord record in FieldPermissionValues) {
        if (SafeConvert.ToString(record["form_name"]) == formName) {
          table.AddRecord(record);
        }
      }
      return table;
    }

    public static DbDataTable FieldPermissionValues;

    public static void TranslateForm(object container, bool includePublicFields = false, string language = null, Dictionary<string, string> nativeValues = null) {
      // this Hastable maps controls to already translated texts
      if (nativeValues == null)
        nativeValues = new Dictionary<string, string>();

      if (string.IsNullOrWhiteSpace(language)) language = QUAVORIX.Translation.Trl.HashToLanguageCode(QUAVORIX.Translation.Trl.CurrentLocalLanguageID);

      for (int i = 0; i < translatedProperties.Length; i++) {
        TranslateProperty(container, language, translatedProperties[i], "", ref nativeValues);
      }

      // get field members which represent controls within the form
      Type type = container.GetType();
      FieldInfo[] fields;
      if (includePublicFields) {
        fields = type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
      } else {
        fields = type.GetFields(BindingFlags.Instance | BindingFlags.NonPublic);
      }

      if (typeof(Form).IsAssignableFrom(type.BaseType)) {
        // Add base form's fields if not hidden
        // go up base classes until a base is reached
        for (Type t = type; t.BaseType != typeof(FormBase) &&
                            t.BaseType != typeof(GenericAdminForm) &&
                            t.BaseType != typeof(XtraForm) &&
                            t.BaseType != typeof(Form);
                            t = t.BaseType) {
          // filter out fields with the same name as declared fields (effectively hiding them)
          IEnumerable<FieldInfo> baseFields;
          if (includePublicFields)
            baseFields = t.BaseType.GetFields(
              BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
          else
            baseFields = t.BaseType.GetFields(BindingFlags.Instance | BindingFlags.NonPublic);
          baseFields = baseFields.Where(p => !fields.Any(f => f.DeclaringType == p.DeclaringType && f.Name == p.Name));
          fields = fields.Concat(baseFields).ToArray();
        }
      }

      foreach (FieldInfo field in fields) {
        object val = field.GetValue(container);

        for (int i = 0; i < translatedProperties.Length; i++) {
          TranslateProperty(val, language, translatedProperties[i], field.Name, ref nativeValues);
        }
        if (val is DbComboBox) {
          DbComboBox val_t = (DbComboBox)val;

          TranslateSuperToolTip(val_t.SuperTip, language);
          if (val_t.ComboFillSql == null) {
            // nativeValues eigenständig nicht verwenden, da gleiche DbNamen verschiedene Bedeutung haben können
            foreach (ImageComboBoxItem itm in val_t.Properties.Items) {
              string sVal = itm.Description;
              string nativeValueKey = field.Name + "." + itm.Value?.ToString();
              if (!nativeValues.ContainsKey(nativeValueKey))
                nativeValues[nativeValueKey] = sVal;
              else
                sVal = nativeValues[nativeValueKey]; // get the native value - is only set if not empty
              itm.Description = Trl.TL(sVal, language);
            }
          }
        } else if (val is DbCheckEdit) {
          DbCheckEdit val_t = (DbCheckEdit)val;
          TranslateSuperToolTip(val_t.SuperTip, language);
        } else if (val is DbTextEdit) {
          DbTextEdit val_t = (DbTextEdit)val;
          TranslateSuperToolTip(val_t.SuperTip, language);
        } else if (val is DbSearchComboBox) {
          DbSearchComboBox val_t = (DbSearchComboBox)val;
          TranslateSuperToolTip(val_t.SuperTip, language);
          for (int i = 0; i < val_t.SearchColumnNames.Length; i++) {
            string sVal = val_t.SearchColumnNames[i];
            string nativeValueKey = field.Name + "." + val_t.AccessibleName + "." + i;
            if (!nativeValues.ContainsKey(nativeValueKey))
              nativeValues[nativeValueKey] = sVal;
            else
              sVal = nativeValues[nativeValueKey]; // get the native value - is only set if not empty
            val_t.SearchColumnNames[i] = Trl.TL(sVal, language);
          }
        } else if (val is ImageListBoxControl) {
          if (((ImageListBoxControl)val).Items.Count > 0) {
            ImageListBoxControl val_t = (ImageListBoxControl)val;
            for (int i = 0; i < val_t.Items.Count; i++)
              if (val_t.Items[i].Value is string) {
                string sVal = val_t.Items[i].Value.ToString();
                string nativeValueKey = field.Name + "." + val_t.AccessibleName + "." + i;
                if (!nativeValues.ContainsKey(nativeValueKey))
                  nativeValues[nativeValueKey] = sVal;
                else
                  sVal = nativeValues[nativeValueKey]; // get the native value - is only set if not empty
                val_t.Items[i].Value = Trl.TL(sVal, language);
              }
          }
        } else if (val is XRPageInfo) {
          XRPageInfo val_t = (XRPageInfo)val;
          val_t.Format = Trl.TL(val_t.Format, language);
        } else if (val is DevExpress.XtraBars.Docking2010.Views.Tabbed.TabbedView) {
          DevExpress.XtraBars.Docking2010.Views.Tabbed.TabbedView val_t = (DevExpress.XtraBars.Docking2010.Views.Tabbed.TabbedView)val;
          foreach (DevExpress.XtraTab.Buttons.CustomHeaderButton headbut in val_t.DocumentGroupProperties.CustomHeaderButtons) {
            string sVal = headbut.Caption;
            string nativeValueKey = field.Name + "." + headbut.Tag?.ToString();
            if (!nativeValues.ContainsKey(nativeValueKey))
              nativeValues[nativeValueKey] = sVal;
            else
              sVal = nativeValues[nativeValueKey]; // get the native value - is only set if not empty
            headbut.Caption = Trl.TL(sVal, language);
          }
        } else if (val is GridControl) {
          GridControl val_t = (GridControl)val;
          // column headers
          foreach (DevExpress.XtraGrid.Columns.GridColumn gridColumn in ((GridView)val_t.MainView).Columns) {
            string sVal = gridColumn.Caption;
            string nativeValueKey = field.Name + "." + gridColumn.FieldName;
            if (!nativeValues.ContainsKey(nativeValueKey))
              nativeValues[nativeValueKey] = sVal;
            else
              sVal = nativeValues[nativeValueKey]; // get the native value - is only set if not empty
            gridColumn.Caption = Trl.TL(sVal, language);
          }

          // items of DbGrid comboboxes
          if (val_t is DbGrid) {
            foreach (GridColumnData colData in ((DbGrid)val_t).DbColumns) {
              foreach (ComboItem itm in colData.ComboItems) {
                string sVal = itm.Description;
                string nativeValueKey = field.Name + "." + colData.DbFieldName + "." + itm.ID.ToString();
                if (!nativeValues.ContainsKey(nativeValueKey))
                  nativeValues[nativeValueKey] = sVal;
                else
                  sVal = nativeValues[nativeValueKey]; // get the native value - is only set if not empty
                itm.Description = Trl.TL(sVal, language);
              }
            }
          }

          for (int i = 0; i < val_t.RepositoryItems.Count; i++) {
            if (val_t.RepositoryItems[i] is GridComboBox) {
              GridComboBox combo = (GridComboBox)val_t.RepositoryItems[i];
              if (combo.ComboFillSql == null) {
                // nativeValues eigenständig nicht verwenden, da gleiche DbNamen verschiedene Bedeutung haben können
                foreach (ImageComboBoxItem itm in combo.Items) {
                  string sVal = itm.Description;
                  string nativeValueKey = field.Name + "." + i + "." + itm.Value?.ToString();
                  if (!nativeValues.ContainsKey(nativeValueKey))
                    nativeValues[nativeValueKey] = sVal;
                  else
                    sVal = nativeValues[nativeValueKey]; // get the native value - is only set if not empty
                  itm.Description = Trl.TL(sVal, language);
                }
              }
            } else if (val_t.RepositoryItems[i] is GridSearchComboBox) {
              GridSearchComboBox combo = (GridSearchComboBox)val_t.RepositoryItems[i];
              combo.NullDescription = Trl.T(combo.NullDescription);
              for (int s = 0; s < combo.SearchColumnNames.Length; s++) {
                string sVal = combo.SearchColumnNames[s];
                string nativeValueKey = field.Name + "." + combo.AccessibleName + "." + s;
                if (!nativeValues.ContainsKey(nativeValueKey))
                  nativeValues[nativeValueKey] = sVal;
                else
                  sVal = nativeValues[nativeValueKey]; // get the native value - is only set if not empty
                combo.SearchColumnNames[s] = Trl.TL(sVal, language);
              }
            }
          }
        } else if (val is RadioGroup) {
          RadioGroup val_t = (RadioGroup)val;
          // nativeValues eigenständig nicht verwenden, da gleiche Werte verschiedene Bedeutung haben können
          for (int i = 0; i < val_t.Properties.Items.Count; i++) {
            RadioGroupItem itm = val_t.Properties.Items[i];
            string sVal = itm.Description;
            string nativeValueKey = field.Name + "." + (itm.Value != null ? itm.Value.ToString() : "Index" + i.ToString());
            if (!nativeValues.ContainsKey(nativeValueKey))
              nativeValues[nativeValueKey] = sVal;
            else
              sVal = nativeValues[nativeValueKey]; // get the native value - is only set if not empty
            itm.Description = Trl.TL(sVal, language);
          }
          TranslateSuperToolTip(val_t.SuperTip, language);
        } else if (val is DevExpress.XtraBars.Ribbon.RibbonPageGroup) {
          TranslateSuperToolTip(((DevExpress.XtraBars.Ribbon.RibbonPageGroup)val).SuperTip, language);
        } else if (val is DevExpress.XtraBars.BarItem) {
          TranslateSuperToolTip(((DevExpress.XtraBars.BarItem)val).SuperTip, language);
        } else if (val is RGBModelUserControl) {
          TranslateForm(val, includePublicFields, language);
        } else if (val is HSVModelUserControl) {
          TranslateForm(val, includePublicFields, language);
        } else if (val is DevExpress.XtraEditors.BaseControl) {
          TranslateSuperToolTip(((DevExpress.XtraEditors.BaseControl)val).SuperTip, language);
        } else if (val is XRSubreport) {
          XtraReport rep = ((XRSubreport)val).ReportSource;
          if (rep != null) {
            TranslateForm(rep, includePublicFields, language);
          }
        } else if (val is DevExpress.XtraTab.XtraTabControl) {
          var control = val as DevExpress.XtraTab.XtraTabControl;
          foreach (Object headbut in control.CustomHeaderButtons) {
            TranslateForm(headbut, includePublicFields, language);
          }
        }
      }
    }
    private static void TranslateSuperToolTip(SuperToolTip st, string targetLanguage) {
      if (st != null) {
        foreach (ToolTipItem t in st.Items) {
          t.Text = Trl.TL(t.Text, targetLanguage);
        }
      }
    }
    public delegate void ModifyFillComboSQLEvent(object sender, SqlParser sql);
    public static event ModifyFillComboSQLEvent OnModifyFillComboSQL;

    public static void ModifyFillComboSQL(object sender, SqlParser sql) {
      OnModifyFillComboSQL?.Invoke(sender, sql); //fire event
    }

    public delegate void FormBaseInitializedEvent(FormBase form);
    public static event FormBaseInitializedEvent OnFormBaseInitialized;
    public static void FormBaseInitialized(FormBase form) {
      OnFormBaseInitialized?.Invoke(form);
    }

    public delegate void NonMDIFormInitializedEvent(Form form);
    public static event NonMDIFormInitializedEvent OnNonMDIFormInitialized;
    //This function will get called from main form
    static public void NonMDIFormInitialized(Form form) {
      OnNonMDIFormInitialized?.Invoke(form);
    }

    static public Type GetFormTypeFromRibbon(Form mainForm, string toOpenForm) {
      if (mainForm == null) {
        return null;
      }
      try {
        RibbonForm rbForm = mainForm as RibbonForm;
        if (rbForm == null
          || rbForm.Ribbon.Items[toOpenForm] == null) {
          return null;
        }
        return rbForm.Ribbon.Items[toOpenForm].Tag as Type;
      } catch {
        return null;
      }
    }

    public static string GetClientIdentifier(string client, string connectionString) {
      return client.ToLower() + "££" + connectionString.ToLower().Replace("server ", "");
    }

    public static bool MultilanguageEnabled { get { return Languages.Count > 0; } }
    public static void RefreshLanguages() {
      Languages.Clear();
      MainMultilanguageLanguageID = -1;
      foreach (DbDataRecord record in Globals.SelectTable("SELECT * FROM system_languages")) {
        if (SafeConvert.ToBoolean(record["enabled"])) {
          int id = Convert.ToInt32(record["language_id"]);
          string localName = QUAVORIX.Translation.Trl.GetAvailableLanguages()[QUAVORIX.Translation.Trl.HashToLanguageCode(id)] ?? QUAVORIX.Translation.Trl.HashToLanguageCode(id);
          bool isMainLanguage = Convert.ToBoolean(record["main_language"]);
          SupportedLanguage supportedLanguage = new SupportedLanguage(id, localName, isMainLanguage);
          Globals.Languages.Add(supportedLanguage);
          if (isMainLanguage) {
            MainMultilanguageLanguageID = id;
          }
        }
      }
      Languages.Sort(delegate (SupportedLanguage x, SupportedLanguage y) {
        return String.Compare(x.LanguageDescription, y.LanguageDescription, StringComparison.Ordinal);
      });
    }
    public static int CurrentMultilanguageLanguageID {
      get {
        int id = QUAVORIX.Translation.Trl.CurrentLanguageID;
        foreach (SupportedLanguage l in Languages) {
          if (l.LanguageID == id) {
            return id;
          }
        }
        // if not found default to mainLanguage or CurrentLanguage
        return MultilanguageEnabled ? MainMultilanguageLanguageID : id;
      }
    }

    public static bool TillsPrevToSha256Present() {
      // Keyfiles from versions 4.5.19 and above are using settings for the format
      // used in password hashing in the database. This function checks whether the
      // database contains any tills with version numbers lower than this.
      DataTable tillVersions = Server.SelectDataTable(dbAlias,
        "SELECT DISTINCT av.version FROM ad_versions av JOIN tills t ON av.till_id = t.id WHERE t.enabled = 1");
      foreach (DataRow tillVersion in tillVersions.Rows) {
        string[] versionComponents =
          SafeConvert.ToString(tillVersion["version"]).Split('.');
        if (versionComponents.Length >= 3) {
          int major = SafeConvert.ToInt32(versionComponents[0]);
          int minor = SafeConvert.ToInt32(versionComponents[1]);
          int build = SafeConvert.ToInt32(versionComponents[2]);
          if (major < 4 || (major == 4 && (minor < 5 || (minor == 5 && build < 19)))) {
            return true;
          }
        }
      }

      return false;
    }
  }
}
