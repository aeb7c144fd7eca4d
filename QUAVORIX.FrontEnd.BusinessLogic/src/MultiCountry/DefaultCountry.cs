/*
 * Generic country that reports whichever country code it was constructed with. It inherits all
 * other AMultiCountry behaviour, using the given default VAT system.
 */
using QUAVORIX.Core.DataClasses;
using QUAVORIX.FrontEnd.BusinessLogic.VATs;

namespace QUAVORIX.FrontEnd.BusinessLogic.MultiCountry
{
    public class DefaultCountry : AMultiCountry
    {
        private readonly DbSystemParameters.CountryCodes _countryCode;

        internal DefaultCountry(DbSystemParameters.CountryCodes countryCode, IVATSystem defaultVATSystem) : base(defaultVATSystem)
        {
            _countryCode = countryCode;
        }

        public override DbSystemParameters.CountryCodes Code => _countryCode;
    }
}
