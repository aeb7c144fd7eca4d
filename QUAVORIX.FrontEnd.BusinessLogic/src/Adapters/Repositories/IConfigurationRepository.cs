/*
 * Exposes the shop, till and system parameters as settable properties, plus read-only prepay and
 * amount arrays, the decimals-allowed flag and the rounding factor.
 */
using QUAVORIX.Core.DataClasses;

namespace QUAVORIX.FrontEnd.BusinessLogic.Adapters.Repositories
{
    public interface IConfigurationRepository
    {
        DbShop Shop { get; set; }

        DbTill Till { get; set; }

        decimal[] PrepayValues { get; }

        decimal[] AmountValues { get; }

        DbSystemParameters SystemParameters { get; set; }

        bool DecimalsAllowed { get; }

        decimal RoundFactor { get; }
    }
}
