using System;
using System.Collections.Generic;
using System.Text;
using System.Xml;

namespace QUAVORIX.Concentrator
{
  /// <summary>
  /// Definition of all field types to be used in the definition of schemas
  /// </summary>
  public enum FieldTypes
  {
    Int32 = 1,
    Decimal = 2,
    Double = 3,
    DateTime = 4,
    String = 5,
    ByteArray = 6
  }

  /// <summary>
  /// Table synchronization modes
  /// </summary>
  public enum SynchronizationMode
  {
    NoSync = 0,
    Down = 1,
    Up = 2,
    UpDown = 3,
    DownUp = 4
  }

  /// <summary>
  /// Record synchronization mode. At the moment only updated is used in the sense "do not resynchronize records updated before"
  /// </summary>
  public enum UpdateTableStatus
  {
    Undefined = 0,
    Updated = 1,
    Inserted = 2,
    Deleted = 3
  }

  /// <summary>
  /// Table definition
  /// </summary>
  public class TableDefinition
  {
    private string tableName;
    public string TableName
    {
      get { return tableName; }
      // Names are stored upper-cased, so lookups against TableName must compare in upper case; a
      // null assignment throws.
      set { tableName = value.ToUpper(); }
    }
    public SynchronizationMode SyncMode;
    public List<string> CreateSQL = new List<string>();
    public List<string> SelectConditions = new List<string>();
    public List<string> PurgeConditions = new List<string>();
    public List<string> AdditionalConditions = new List<string>();
    public List<FieldDefinition> Fields = new List<FieldDefinition>();
    /// <summary>
    /// Both counters are plain settings with no use shown here; the standard constructor leaves
    /// them at 0.
    /// </summary>
    public int SequenceCache;
    public int SyncRecords;

    /// <summary>
    /// Empty constructor, necessary for serialization
    /// </summary>
    public TableDefinition()
    {
    }

    /// <summary>
    /// Standard constructor to use in defining.
    /// </summary>
    public TableDefinition(string tableName)
    {
      this.TableName = tableName;
      this.SyncMode = SynchronizationMode.NoSync;
      this.SequenceCache = 0;
      this.SyncRecords = 0;
    }

    /// <summary>
    /// Alternative constructor. The above is preferred.
    /// </summary>
    public TableDefinition(string tableName, SynchronizationMode syncMode,
                            int sequenceCache, int syncRecords)
    {
      this.TableName = tableName;
      this.SyncMode = syncMode;
      this.SequenceCache = sequenceCache;
      this.SyncRecords = syncRecords;
    }
  }

  /// <summary>
  /// Field definition
  /// </summary>
  public class FieldDefinition : IEquatable<FieldDefinition>
  {
    private string fieldName;
    public string FieldName
    {
      get { return fieldName; }
      // Upper-cased like TableName; a null assignment throws.
      set { fieldName = value.ToUpper(); }
    }
    public FieldTypes FieldType;
    public bool IsChild;
    /// <summary>
    /// Defaults to empty, not null, so callers can compare it without a null check.
    /// </summary>
    public string Reference = "";

    /// <summary>
    /// Empty constructor, required by serialization
    /// </summary>
    public FieldDefinition()
    {
    }

    /// <summary>
    /// Standard constructor
    /// </summary>
    public FieldDefinition(string fieldName, FieldTypes fieldType,
                            string fieldReference = "", bool isChild = false)
    {
      this.FieldName = fieldName;
      this.FieldType = fieldType;
      this.Reference = fieldReference;
      this.IsChild = isChild;
    }

    /// <summary>
    /// Not recommended, but there for (edge case) backward compatibility
    /// </summary>
    public FieldDefinition(string fieldName)
    {
      this.FieldName = fieldName;
    }

    #region IEquatable<FieldDefinition> Members
    /// <summary>
    /// Explicit implementation: only calls through IEquatable, such as List.Contains, compare by
    /// name ignoring case; GetHashCode is not overridden, so hashed collections still use reference
    /// identity.
    /// </summary>
    bool IEquatable<FieldDefinition>.Equals(FieldDefinition other)
    {
      return other != null && other.fieldName.ToLower() == this.fieldName.ToLower();
    }
    #endregion
  }

  /// <summary>
  /// Database schema definition. Key of schema ocntaining list of databases which in turn contain list of tables
  /// </summary>
  public class DatabaseSchema
  {
    /// <summary>
    /// Maps database name to its table list; keys compare case-sensitively, unlike table and field
    /// names.
    /// </summary>
    private Dictionary<string, List<TableDefinition>> list = new Dictionary<string, List<TableDefinition>>();

    /// <summary>
    /// Returns a fresh copy of the keys, so callers may modify it without touching the schema.
    /// </summary>
    public List<string> DatabaseNames
    {
      get
      {
        List<string> names = new List<string>();
        foreach (string key in list.Keys)
        { names.Add(key); }
        return names;
      }
    }

    public DatabaseSchema()
    {
    }

    public void Add(string databaseName, List<TableDefinition> tables)
    {
      // Throws if the database name is already present.
      list.Add(databaseName, tables);
    }

    public void Remove(string databaseName)
    {
      list.Remove(databaseName);
    }

    public List<TableDefinition> GetDatabaseTables(string databaseName)
    {
      // Throws KeyNotFoundException for an unknown database name.
      return list[databaseName];
    }
  }

  /// <summary>
  /// Structure for the replication of database file(s)
  /// </summary>
  public class DBFilesContainer
  {
    public readonly string DatabaseName;
    public readonly byte[] DatabaseFile;
    public Dictionary<string, byte[]> LogFiles = new Dictionary<string, byte[]>();

    public DBFilesContainer(string databaseName, byte[] databaseFile)
    {
      this.DatabaseName = databaseName;
      this.DatabaseFile = databaseFile;
    }

    /// <summary>
    /// Parses the XML produced by Serialize; a missing database-name or database-file element
    /// causes a NullReferenceException.
    /// </summary>
    public DBFilesContainer(byte[] xmlSerializedObject)
    {
      XmlDocument xdoc = new XmlDocument();
      // Clearing the resolver stops external entities and DTDs from being fetched while loading.
      xdoc.XmlResolver = null;
      xdoc.LoadXml(System.Text.Encoding.UTF8.GetString(xmlSerializedObject));
      XmlNode root = xdoc.DocumentElement;
      this.DatabaseName = root.SelectSingleNode("database-name").InnerText;
      this.DatabaseFile = Convert.FromBase64String(root.SelectSingleNode("database-file").InnerText);
      foreach (XmlNode node in root.SelectNodes("logfile"))
      {
        string fileName = node.SelectSingleNode("file-name").InnerText;
        byte[] fileData = Convert.FromBase64String(node.SelectSingleNode("file-data").InnerText);
        // Duplicate file-name entries throw, since dictionary keys must be unique.
        LogFiles.Add(fileName, fileData);
      }
    }

    /// <summary>
    /// File bytes are Base64-encoded so binary content survives as XML text.
    /// </summary>
    public string Serialize()
    {
      XmlStringWriter writer = new XmlStringWriter();
      writer.WriteStartElement("dbfiles-container");
      writer.WriteElement("database-name", this.DatabaseName);
      // A null DatabaseFile throws here; an empty array gives an empty string, which WriteElement
      // omits, so a later parse fails.
      writer.WriteElement("database-file", Convert.ToBase64String(this.DatabaseFile));
      foreach (string fileName in this.LogFiles.Keys)
      {
        writer.WriteStartElement("logfile");
        writer.WriteElement("file-name", fileName);
        writer.WriteElement("file-data", Convert.ToBase64String(LogFiles[fileName]));
        writer.WriteEndElement();
      }
      writer.WriteEndElement();
      return writer.ToString();
    }
  }

  /// <summary>
  /// Used only for the futher log downloading
  /// </summary>
  public enum ServerStatuses
  {
    #region Statuses of the servers
    /// <summary>
    /// Not available
    /// </summary>
    Unavailable = 0,
    /// <summary>
    /// Available, status unknown (any procedure will work)
    /// </summary>
    Undefined = 1,
    /// <summary>
    /// Active, regular operations
    /// </summary>
    Active = 2,
    /// <summary>
    /// Operations on standby
    /// </summary>
    Standby = 3,
    /// <summary>
    /// Operational and active, but performing sync procedure only
    /// </summary>
    ActiveSync = 4,
    /// <summary>
    /// Operational and hot standby, but performing sync procedure only
    /// </summary>
    StandbySync = 5
    #endregion
  }

  public class LogsContainer
  {
    /// <summary>
    /// Keyed by log ID; serialization order follows the dictionary, not ascending IDs.
    /// </summary>
    public Dictionary<int, string> Logs = new Dictionary<int, string>();

    public LogsContainer()
    {
    }

    public LogsContainer(byte[] xmlSerializedObject)
    {
      XmlDocument xdoc = new System.Xml.XmlDocument();
      xdoc.XmlResolver = null;
      xdoc.LoadXml(System.Text.Encoding.UTF8.GetString(xmlSerializedObject));
      foreach (XmlNode node in xdoc.DocumentElement.SelectNodes("log-line"))
      {
        // Non-numeric or missing log-id throws; duplicate IDs throw on Add.
        int ID = Convert.ToInt32(node.SelectSingleNode("log-id").InnerText);
        string sql = node.SelectSingleNode("log-sql").InnerText;
        this.Logs.Add(ID, sql);
      }
    }

    public string Serialize()
    {
      XmlStringWriter writer = new XmlStringWriter();
      writer.WriteStartElement("logs-container");
      foreach (int ID in this.Logs.Keys)
      {
        writer.WriteStartElement("log-line");
        writer.WriteElement("log-id", ID);
        // Empty SQL text is not written, so parsing such a line fails on the missing log-sql
        // element.
        writer.WriteElement("log-sql", Logs[ID]);
        writer.WriteEndElement();
      }
      writer.WriteEndElement(); // End Root
      return writer.ToString();
    }
  }
}
