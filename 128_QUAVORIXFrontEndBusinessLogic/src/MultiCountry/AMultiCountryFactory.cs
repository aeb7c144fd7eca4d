using System;
using System.Collections.Generic;
using QUAVORIX.Core.DataClasses;
using QUAVORIX.FrontEnd.BusinessLogic.Managers.PrepaymentManager;
using QUAVORIX.FrontEnd.BusinessLogic.VATs;
using QUAVORIX.Utilities;
using CountryCodes = QUAVORIX.Core.DataClasses.DbSystemParameters.CountryCodes;

namespace QUAVORIX.FrontEnd.BusinessLogic.MultiCountry
{
    internal static class AMultiCountryFactory
    {
        /// <summary>
        /// Each call to a factory creates a new country object. Italy is the only country with its
        /// own VAT system.
        /// </summary>
        private static readonly Dictionary<CountryCodes, Func<AMultiCountry>> VatFactories = new Dictionary<CountryCodes, Func<AMultiCountry>>
        {
            {CountryCodes.Austria,  () => new Austria(new DefaultVATSystem())},
            {CountryCodes.Australia,  () => new Australia(new DefaultVATSystem())},
            {CountryCodes.Bolivia,  () => new Bolivia(new DefaultVATSystem())},
            {CountryCodes.Canada,  () => new Canada(new DefaultVATSystem())},
            {CountryCodes.Switzerland,  () => new Switzerland(new DefaultVATSystem())},
            {CountryCodes.China,  () => new Cina(new DefaultVATSystem())},
            {CountryCodes.Germany,  () => new Germany(new DefaultVATSystem())},
            {CountryCodes.Ecuador,  () => new Ecuador(new DefaultVATSystem())},
            {CountryCodes.France,   () => new France(new DefaultVATSystem())},
            {CountryCodes.UnitedKingdom,  () => new UnitedKingdom(new DefaultVATSystem())},
            {CountryCodes.Hungary, () => new Hungary(new DefaultVATSystem())},
            {CountryCodes.Italy,   () => new Italy(new ItalyVATSystem())},
            {CountryCodes.Mexico, () => new Mexico(new DefaultVATSystem())},
            {CountryCodes.Panama, () => new Panama(new DefaultVATSystem())},
            {CountryCodes.Philippines, () => new Philippines(new DefaultVATSystem())},
            {CountryCodes.Poland, () => new Poland(new DefaultVATSystem())},
            {CountryCodes.Portugal, () => new Portugal(new DefaultVATSystem())},
            {CountryCodes.Sweden, () => new Sweden(new DefaultVATSystem())},
            {CountryCodes.Singapore, () => new Singapore(new DefaultVATSystem())},
            {CountryCodes.Slovenia, () => new Slovenia(new DefaultVATSystem())},
            {CountryCodes.Thailand, () => new Thailand(new DefaultVATSystem())},
            {CountryCodes.UnitedStates,  () => new UnitedStates(new DefaultVATSystem())},

        };

        private static readonly Dictionary<CountryCodes, Func<IPrepaymentManager>> PrepaymentFactories =
            new Dictionary<CountryCodes, Func<IPrepaymentManager>>
        {
            {CountryCodes.Italy, () => new ItalyPrepaymentManager()}
        };

        internal static AMultiCountry FromCountryCode(CountryCodes? countryCode)
        {
            // With no country code, a DefaultCountry is built with code 0. Codes that are not
            // listed also get a DefaultCountry that keeps its code.
            var result = !countryCode.HasValue
                ? (AMultiCountry)new DefaultCountry((CountryCodes)0, new DefaultVATSystem())
                : VatFactories.GetOrDefault(countryCode.Value, () => new DefaultCountry(countryCode.Value, new DefaultVATSystem()))();

            // Only Italy has its own prepayment manager. Every other case gets the default one.
            result.PrepaymentManager = countryCode.HasValue ? PrepaymentFactories.GetOrDefault(countryCode.Value, () => new DefaultPrepaymentManager())() : new DefaultPrepaymentManager();

            return result;
        }
    }
}
