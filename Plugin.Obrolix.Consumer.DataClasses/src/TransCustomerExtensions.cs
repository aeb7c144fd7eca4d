using QUAVORIX.FrontEnd.BusinessLogic;
using QUAVORIX.Utilities;

namespace Plugin.Obrolix.Consumer.DataClasses
{
    public static class TransCustomerExtensions
    {
        private static string _customFieldCustomer = "OBROLIX_CUSTOMER";

        public static bool IsObrolixCustomer(this TransCustomer transCustomer)
        {
            // Reads the flag stored in the "OBROLIX_CUSTOMER" custom field; a missing or
            // unconvertible value yields false.
            return SafeConvert.ToBoolean(transCustomer.GetCustomField(_customFieldCustomer), false);
        }

        /// <summary>
        /// The setter shares the getter's name and differs only by taking a value, so call sites
        /// read as overloads.
        /// </summary>
        public static void IsObrolixCustomer(this TransCustomer transCustomer, bool value)
        {
            transCustomer.SetCustomField(_customFieldCustomer, value);
        }
    }
}
