/*
 * Constant field-name strings for profit center settings, plus a three-state option for on/off
 * style settings.
 */
namespace Plugin.ProfitCenters.Shared
{
    public static class Names
    {
        public const string AskProfitCenterForEachArticleFieldName = "profit_center_ask_each_art";
        public const string ProfitCenterMandatoryFieldName = "profit_center_mandatory";
        public const string ProfitCenterVisibleFieldName = "profit_center_visible";
        public const string DefaulProfitCenterIdFieldName = "default_profit_center_id";


        /// <summary>
        /// Explicit values keep stored integers stable, with Inherited (2) as a third state beside
        /// on and off.
        /// </summary>
        public enum ProfitCenterBoolOption
        {
            Disabled = 0,
            Enabled = 1,
            Inherited = 2
        }
    }
}
