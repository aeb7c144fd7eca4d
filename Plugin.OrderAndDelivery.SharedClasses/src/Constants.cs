/*
 * String constants used as lookup keys: file parameter names, the plugin and module identifiers,
 * and the communication layer section with its type key. All are const, so their values are
 * compiled into every assembly that references them.
 */
namespace Plugin.OrderAndDelivery.SharedClasses
{
    public class Constants
    {
        // File Parameters
        public const string BusinessLogicIniParameterName = "BLOGIC";
        public const string ConcentratorIniParameterName  = "CONCENTRATOR";
        public const string ModuleParameterName = "MODULE";
        public const string DatabaseParameterName = "DATABASE";
        public const string UrlParameterName = "URL";

        // Plugin Id
        public const string OnlineDefinition = "ONLINE";

        // Module Id
        public const string ModuleName = "ORDERANDDELIVERY";

        // Communication layer configuration
        public const string CommunicationLayer = "COMMUNICATIONLAYER";
        public const string CommunicationLayerTypeParameterName = "TYPE";
    }
}
