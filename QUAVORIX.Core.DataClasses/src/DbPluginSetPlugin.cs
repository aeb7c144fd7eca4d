/*
 * Record for the pluginset_plugins table: one plugin within a plugin set, linked by plugin set id,
 * with a name, a description and an enabled flag.
 */
namespace QUAVORIX.Core.DataClasses
{
    using System;

    using QUAVORIX.Serialization.XMLs;

    [DbTable("pluginset_plugins")]
    [SerializationMap("DbPluginSetPlugin-c338ef67-b189-4528-b307-38d2f6c44fef")]
    [SerializationCompatibilityMap("QUAVORIX.FrontEnd.DataClasses.DbPluginSetPlugin")]
    public class DbPluginSetPlugin
        : LocalDBClassBase
    {
        [DbField("id")]
        public int ID = 0;
        [DbField("plugin_set_id")]
        public int PluginSetID = 0;
        [DbField("plugin_name")]
        public string PluginName = null;
        [DbField("plugin_description")]
        public string PluginDescription = null;
        [DbField("enabled")]
        public bool Enabled = false;

        /// <summary>
        /// Functions and FirstCheck have no DbField and are marked NonSerialized, so neither is a
        /// column of the row; FirstCheck starts true.
        /// </summary>
        [NonSerialized]
        public DbPluginSetFunction[] Functions;
        [NonSerialized]
        public bool FirstCheck = true;
    }
}
