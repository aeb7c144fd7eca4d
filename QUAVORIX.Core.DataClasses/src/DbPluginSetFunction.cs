/*
 * Record for the pluginset_functions table: one function of a plugin, linked by its pluginset
 * plugin id, with a name, a description and an enabled flag that starts false.
 */
namespace QUAVORIX.Core.DataClasses
{
    using QUAVORIX.Serialization.XMLs;

    [DbTable("pluginset_functions")]
    [SerializationMap("DbPluginSetFunction-357a76ad-1f5b-4320-a076-d4972a06b831")]
    [SerializationCompatibilityMap("QUAVORIX.FrontEnd.DataClasses.DbPluginSetFunction")]
    public class DbPluginSetFunction
        : LocalDBClassBase
    {
        /// <summary>
        /// The column name is written in capitals, unlike the lowercase id of the other tables
        /// here.
        /// </summary>
        [DbField("ID")]
        public int ID = 0;
        [DbField("pluginset_plugin_id")]
        public int PluginSetPluginID = 0;
        [DbField("function_name")]
        public string FunctionName = null;
        [DbField("function_description")]
        public string FunctionDescription = null;
        [DbField("enabled")]
        public bool Enabled = false;
    }
}
