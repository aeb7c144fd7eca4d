/*
 * Record for the plugin_sets table with a code and description; Plugins holds the set's
 * DbPluginSetPlugin entries.
 */
namespace QUAVORIX.Core.DataClasses
{
    using System;

    using QUAVORIX.Serialization.XMLs;

    [DbTable("plugin_sets")]
    [SerializationMap("DbPluginSet-e4833c01-33df-4311-99b7-b3a9fc84b819")]
    [SerializationCompatibilityMap("QUAVORIX.FrontEnd.DataClasses.DbPluginSet")]
    public class DbPluginSet
        : LocalDBClassBase
    {
        [DbField("id")]
        public int ID = 0;
        [DbField("code")]
        public string Code = null;
        [DbField("description")]
        public string Description = null;
        /// <summary>
        /// Carries no DbField attribute and is marked NonSerialized, so it is not a column of
        /// plugin_sets.
        /// </summary>
        [NonSerialized]
        public DbPluginSetPlugin[] Plugins;
    }
}
