/*
 * The United Kingdom supplies only the GB code and its translated name. All other behaviour comes
 * from AMultiCountry with the given VAT system.
 */
using QUAVORIX.Core.DataClasses;
using QUAVORIX.FrontEnd.BusinessLogic.VATs;
using QUAVORIX.Translation;

namespace QUAVORIX.FrontEnd.BusinessLogic.MultiCountry
{
    public class UnitedKingdom : AMultiCountry
    {
        internal UnitedKingdom(IVATSystem vatSystem) : base(vatSystem) { }

        #region Override Members

        public override DbSystemParameters.CountryCodes Code { get { return DbSystemParameters.CountryCodes.GB; } }
        public override string Name { get { return Trl.T("United Kingdom"); } }

        #endregion Override Members
    }
}
