/*
 * Caches structure lookups for the admin client: table structures, query column data, empty tables
 * and grid tables, and form metadata. Each getter loads from Globals or the server when an entry
 * is missing, stores the result and sets Modified, so an owner can tell whether the serializable
 * cache changed. CheckVersion compares the application version and plugin list that the cache was
 * built with against the current values. Table structures and empty tables are handed out through
 * Copy, and query structures are rebuilt from the stored bytes on each call.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using QUAVORIX.SharedData.DbData;

namespace QUAVORIX.Admin.Components
{
    [Serializable]
    internal class StructuresCache
    {
        /// <summary>
        /// Set only by the two-argument constructor; it stays null when the parameterless
        /// constructor is used.
        /// </summary>
        public string Version
        {
            get
            {
                return version;
            }
        }

        public StructuresCache()
        {
            this.tableStructures = new SortedDictionary<string, TableStructure>();
            this.emptyTables = new SortedDictionary<string, DbDataTable>();
            this.formsData = new SortedDictionary<string, FormData>();
            this.pluginVersions = new List<string>();
        }

        /// <summary>
        /// Chains to the parameterless constructor so that pluginVersions exists before the plugins
        /// are appended.
        /// </summary>
        public StructuresCache(string appVersion, List<string> plugins)
        : this()
        {
            this.version = appVersion;
            this.pluginVersions.AddRange(plugins);
        }

        public TableStructure GetTableStructure(string tableName)
        {
            // A null name is treated as the empty name, which maps to a blank TableStructure
            // instead of a server lookup.
            if (tableName == null)
            {
                tableName = "";
            }
            if (this.tableStructures.ContainsKey(tableName))
            {
                return this.tableStructures[tableName].Copy();
            }
            TableStructure tableStructure;
            if (tableName != "")
            {
                tableStructure = Globals.Server.GetTableStructure(Globals.DbAlias, tableName);
            }
            else
            {
                tableStructure = new TableStructure();
                tableStructure.TableName = "";
            }
            // The original structure is stored, and the caller gets a Copy, as on a cache hit.
            this.tableStructures.Add(tableName, tableStructure);
            this.Modified = true;
            return tableStructure.Copy();
        }

        internal MemDataTable GetQueryStructure(string query)
        {
            // The cache key is the hash code of the query text, not the text itself.
            int hashCode = query.GetHashCode();
            byte[] compressedData;
            if (!this.queryColumnStructure.TryGetValue(hashCode, out compressedData))
            {
                bool flag;
                int num;
                // Only the compressed data is kept; the two out values are discarded.
                compressedData = Globals.GetCompressedLookupValues(query, 0, out flag, out num);
                this.queryColumnStructure[hashCode] = compressedData;
                this.Modified = true;
            }
            // A new MemDataTable is built from the cached bytes on every call.
            return new MemDataTable(compressedData, false, "");
        }

        internal DbDataTable GetEmptyGridTable(string gridName)
        {
            // Grid tables and plain tables share this dictionary and this lock, so a grid name
            // equal to a table name maps to the same entry.
            lock (this.emptyTables)
            {
                if (this.emptyTables.ContainsKey(gridName))
                {
                    return this.emptyTables[gridName].Copy(false, false);
                }
            }
            // Returns null on a miss. Entries only appear through AddEmptyGridTable or
            // GetEmptyTable.
            return null;
        }

        internal void AddEmptyGridTable(string gridName, DbDataTable table)
        {
            lock (this.emptyTables)
            {
                // Stores Copy(false, false) of the given table. Dictionary.Add throws if the name
                // is already present.
                this.emptyTables.Add(gridName, table.Copy(false, false));
                this.Modified = true;
            }
        }

        internal DbDataTable GetEmptyTable(string tableName)
        {
            DbDataTable dataTable;
            lock (this.emptyTables)
            {
                if (!this.emptyTables.TryGetValue(tableName, out dataTable))
                {
                    // Loads all columns with an id=-1 filter and caches the result under
                    // tableName. Because this happens inside the lock, concurrent callers do not
                    // load the same table twice.
                    dataTable = Globals.SelectTable("SELECT * FROM " + tableName + " WHERE id=-1");
                    this.emptyTables.Add(tableName, dataTable);
                    this.Modified = true;
                }
            }
            return dataTable.Copy(false, false);
        }

        /// <summary>
        /// Returns false when the version differs, the stored plugin list is null or the counts
        /// differ. Otherwise it compares entries position by position, so stored [A, B] against
        /// current [B, A] returns false.
        /// </summary>
        internal bool CheckVersion(string adminVersion, List<string> plugins)
        {
            if (adminVersion != this.version)
            {
                return false;
            }
            if (this.pluginVersions == null || plugins.Count != this.pluginVersions.Count)
            {
                return false;
            }
            for (int i = 0; i < plugins.Count; i++)
            {
                if (plugins[i] != this.pluginVersions[i])
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// The key is the module name followed by the full type name. On a miss, Activator creates
        /// an instance of the form, which needs a public parameterless constructor, only to copy
        /// its metadata into FormData. The cached FormData is returned, never the form itself.
        /// </summary>
        public IAdminForm GetFormData(Type formType)
        {
            string text = formType.Module.Name + formType.FullName;
            if (this.formsData.ContainsKey(text))
            {
                return this.formsData[text];
            }
            IAdminForm adminForm = (IAdminForm)Activator.CreateInstance(formType);
            FormData formData = new FormData(adminForm);
            this.formsData.Add(text, formData);
            this.Modified = true;
            return formData;
        }

        /// <summary>
        /// Compressed query column data, keyed by the hash code of the query text.
        /// </summary>
        private readonly Dictionary<int, byte[]> queryColumnStructure = new Dictionary<int, byte[]>();

        private readonly string version;

        /// <summary>
        /// Not serialized, so a deserialized cache starts with Modified set to false. Every miss
        /// that adds an entry sets it to true.
        /// </summary>
        [NonSerialized]
        public bool Modified;

        private readonly SortedDictionary<string, TableStructure> tableStructures;

        /// <summary>
        /// Shared by GetEmptyTable (keyed by table name) and the grid methods (keyed by grid name).
        /// </summary>
        private readonly SortedDictionary<string, DbDataTable> emptyTables;

        private readonly SortedDictionary<string, FormData> formsData;

        /// <summary>
        /// Plugin identifiers in the order given at construction; CheckVersion relies on that
        /// order.
        /// </summary>
        private readonly List<string> pluginVersions;

        /// <summary>
        /// Serializable copy of an IAdminForm's menu and ribbon placement properties, so the cache
        /// stores this data and not the form instance.
        /// </summary>
        [Serializable]
        internal class FormData : IAdminForm
        {
            private MenuDelimiterStyle menuDelimiter;

            private string name;

            private string text;

            private string menuText;

            private string relativeItemTypeName;

            private RelativeItemPositionStyle relativeItemPosition;

            private FormAvailabilityOptions formAvailability;

            public MenuDelimiterStyle MenuDelimiter
            {
                get
                {
                    return this.menuDelimiter;
                }
                set
                {
                    this.menuDelimiter = value;
                }
            }

            public string Name
            {
                get
                {
                    return this.name;
                }
                set
                {
                    this.name = value;
                }
            }

            public string Text
            {
                get
                {
                    return this.text;
                }
                set
                {
                    this.text = value;
                }
            }

            public string MenuText
            {
                get
                {
                    return this.menuText;
                }
                set
                {
                    this.menuText = value;
                }
            }

            public string RelativeItemTypeName
            {
                get
                {
                    return this.relativeItemTypeName;
                }
                set
                {
                    this.relativeItemTypeName = value;
                }
            }

            public RelativeItemPositionStyle RelativeItemPosition
            {
                get
                {
                    return this.relativeItemPosition;
                }
                set
                {
                    this.relativeItemPosition = value;
                }
            }

            public FormAvailabilityOptions FormAvailability
            {
                get
                {
                    return this.formAvailability;
                }
                set
                {
                    this.formAvailability = value;
                }
            }

            public string RibbonPageName { get; set; }

            public string RelativeRibbonPageName { get; set; }

            public RelativeItemPositionStyle RelativeRibbonPagePosition { get; set; }

            public string RibbonPageGroupName { get; set; }

            public string RelativeRibbonPageGroupName { get; set; }

            public RelativeItemPositionStyle RelativeRibbonPageGroupPosition { get; set; }

            public string RibbonButtonGroupName { get; set; }

            public Icon Icon { get; set; }

            public bool RibbonBigButton { get; set; }

            /// <summary>
            /// Reads each property of the form once, so later changes to the form do not show up in
            /// this copy.
            /// </summary>
            public FormData(IAdminForm form)
            {
                this.RibbonPageName = form.RibbonPageName;
                this.RelativeRibbonPageName = form.RelativeRibbonPageName;
                this.RelativeRibbonPagePosition = form.RelativeRibbonPagePosition;
                this.RibbonPageGroupName = form.RibbonPageGroupName;
                this.RelativeRibbonPageGroupName = form.RelativeRibbonPageGroupName;
                this.RelativeRibbonPageGroupPosition = form.RelativeRibbonPageGroupPosition;
                this.RibbonButtonGroupName = form.RibbonButtonGroupName;
                this.RibbonBigButton = form.RibbonBigButton;
                this.Icon = form.Icon;
                this.Name = form.Name;
                this.Text = form.Text;
                this.MenuText = form.MenuText;
                this.RelativeItemTypeName = form.RelativeItemTypeName;
                this.RelativeItemPosition = form.RelativeItemPosition;
                this.FormAvailability = form.FormAvailability;
            }
        }
    }
}
