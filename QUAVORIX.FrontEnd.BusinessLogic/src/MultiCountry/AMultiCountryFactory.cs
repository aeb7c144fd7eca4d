/*
 * Builds the country object for a country code, paired with a VAT system and a prepayment manager.
 * FromCountryCode picks a constructor from VatFactories, where Italy gets ItalyVATSystem and every
 * other listed code gets DefaultVATSystem. A null or unlisted code falls back to DefaultCountry.
 * It then sets PrepaymentManager from PrepaymentFactories, or DefaultPrepaymentManager when the
 * code has no entry. Both dictionaries hold delegates, so each call builds new objects.
 */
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
        /// Any code not listed here, such as a code added to CountryCodes later, still gets a
        /// DefaultCountry carrying that code and a DefaultVATSystem.
        /// </summary>
        private static readonly Dictionary<CountryCodes, Func<AMultiCountry>> VatFactories = new Dictionary<CountryCodes, Func<AMultiCountry>>
        {
            {CountryCodes.AT,  () => new Austria(new DefaultVATSystem())},
            {CountryCodes.AU,  () => new Australia(new DefaultVATSystem())},
            {CountryCodes.BO,  () => new Bolivia(new DefaultVATSystem())},
            {CountryCodes.CA,  () => new Canada(new DefaultVATSystem())},
            {CountryCodes.CH,  () => new Switzerland(new DefaultVATSystem())},
            {CountryCodes.CN,  () => new Cina(new DefaultVATSystem())},
            {CountryCodes.DE,  () => new Germany(new DefaultVATSystem())},
            {CountryCodes.EC,  () => new Ecuador(new DefaultVATSystem())},
            {CountryCodes.FR,   () => new France(new DefaultVATSystem())},
            {CountryCodes.GB,  () => new UnitedKingdom(new DefaultVATSystem())},
            {CountryCodes.HU, () => new Hungary(new DefaultVATSystem())},
            {CountryCodes.IT,   () => new Italy(new ItalyVATSystem())},
            {CountryCodes.MX, () => new Mexico(new DefaultVATSystem())},
            {CountryCodes.PA, () => new Panama(new DefaultVATSystem())},
            {CountryCodes.PH, () => new Philippines(new DefaultVATSystem())},
            {CountryCodes.PL, () => new Poland(new DefaultVATSystem())},
            {CountryCodes.PT, () => new Portugal(new DefaultVATSystem())},
            {CountryCodes.SE, () => new Sweden(new DefaultVATSystem())},
            {CountryCodes.SG, () => new Singapore(new DefaultVATSystem())},
            {CountryCodes.SI, () => new Slovenia(new DefaultVATSystem())},
            {CountryCodes.TH, () => new Thailand(new DefaultVATSystem())},
            {CountryCodes.US,  () => new UnitedStates(new DefaultVATSystem())},

        };

        /// <summary>
        /// IT is the only code with its own prepayment manager; every other code, and a null code,
        /// gets DefaultPrepaymentManager.
        /// </summary>
        private static readonly Dictionary<CountryCodes, Func<IPrepaymentManager>> PrepaymentFactories =
            new Dictionary<CountryCodes, Func<IPrepaymentManager>>
        {
            {CountryCodes.IT, () => new ItalyPrepaymentManager()}
        };

        internal static AMultiCountry FromCountryCode(CountryCodes? countryCode)
        {
            // The lookup yields a delegate, either the listed constructor or the DefaultCountry
            // fallback, and the trailing () calls it; a null code builds DefaultCountry with 0 as
            // its code.
            var result = !countryCode.HasValue
                ? new DefaultCountry(0, new DefaultVATSystem())
                : VatFactories.GetOrDefault(countryCode.Value, () => new DefaultCountry(countryCode.Value, new DefaultVATSystem()))();

            // The manager is assigned after the country object exists, so the same code is tested
            // a second time here.
            result.PrepaymentManager = countryCode.HasValue ? PrepaymentFactories.GetOrDefault(countryCode.Value, () => new DefaultPrepaymentManager())() : new DefaultPrepaymentManager();

            return result;
        }
    }
}
