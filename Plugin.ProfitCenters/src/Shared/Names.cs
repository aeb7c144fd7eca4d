/*
 * Holds a three-state option enum and the string field names for profit center visibility, the
 * mandatory flag, per-article prompting and the default id.
 */
namespace Plugin.ProfitCenters.Shared
{
    public static class Names
    {
        /// <summary>
        /// Disabled is 0, so it is the default value.
        /// </summary>
        public enum ProfitCenterBoolOption
        {
            Disabled,
            Enabled,
            Inherited
        }

        public const string ProfitCenterVisibleFieldName = "profit_center_visible";
        public const string ProfitCenterMandatoryFieldName = "profit_center_mandatory";
        public const string AskProfitCenterForEachArticleFieldName = "profit_center_ask_each_art";
        public const string DefaulProfitCenterIdFieldName = "default_profit_center_id";
    }
}
