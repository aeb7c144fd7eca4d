/*
 * Formats the amount with thousands grouping and the configured number of decimals, then appends a
 * space and the system currency.
 */
namespace QUAVORIX.FrontEnd.BusinessLogic
{
    using QUAVORIX.Core.DataClasses;
    public static class DecimalExtension
    {

        public static string ToCurrency(this decimal value, DbSystemParameters systemParameter)
        {
            return value.ToString($"N{systemParameter.NumDecimals}") + " " + systemParameter.SystemCurrency;
        }
    }
}
