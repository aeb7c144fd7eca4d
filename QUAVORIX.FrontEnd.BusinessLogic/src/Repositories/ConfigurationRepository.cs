/*
 * Holds the current shop, till and system parameters, and exposes values derived from them.
 * PrepayValues and AmountValues build a new four-element array from the till's fields on each
 * read, so Till must be set first. DecimalsAllowed and RoundFactor fall back to false and zero
 * when no system parameters are loaded.
 */
using QUAVORIX.Core.DataClasses;
using QUAVORIX.FrontEnd.BusinessLogic.Adapters.Repositories;

namespace QUAVORIX.FrontEnd.BusinessLogic.Repositories
{
    public class ConfigurationRepository : IConfigurationRepository
    {
        public DbShop Shop { get; set; }
        public DbTill Till { get; set; }

        public decimal[] PrepayValues => new decimal[]
        {
            Till.PrepayValue1,
            Till.PrepayValue2,
            Till.PrepayValue3,
            Till.PrepayValue4
        };

        public decimal[] AmountValues => new decimal[]
        {
            Till.AmountValue1,
            Till.AmountValue2,
            Till.AmountValue3,
            Till.AmountValue4
        };

        public DbSystemParameters SystemParameters { get; set; }

        public bool DecimalsAllowed => SystemParameters?.DecimalsAllowed ?? false;

        public decimal RoundFactor => SystemParameters?.RoundFactor ?? decimal.Zero;
    }
}
