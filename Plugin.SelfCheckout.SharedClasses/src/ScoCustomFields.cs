/*
 * Collects the key names the plugin uses for its custom fields, plus the database field name for
 * the random-control flag.
 */
namespace Plugin.SelfCheckout.SharedClasses
{
    public static class ScoCustomFields
    {
        public const string ScoCustomerLanguage = "sco-customer-language";
        public const string RandomControlCustomField = "sco-random-controlled";
        public const string RandomControlDatabaseField = "sco_rand_ctrl";
        public const string MinimumAgeChecked = "sco-min-age-checked";
    }
}
