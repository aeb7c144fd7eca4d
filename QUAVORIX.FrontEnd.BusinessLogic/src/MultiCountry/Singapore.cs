/*
 * Singapore supplies only the SG code and its translated name. All other behaviour comes from
 * AMultiCountry with the given VAT system.
 */
using QUAVORIX.Core.DataClasses;
using QUAVORIX.FrontEnd.BusinessLogic.VATs;
using QUAVORIX.Translation;

namespace QUAVORIX.FrontEnd.BusinessLogic.MultiCountry
{
    public class Singapore : AMultiCountry
    {
        internal Singapore(IVATSystem vatSystem) : base(vatSystem) { }

        #region Override Members

        public override DbSystemParameters.CountryCodes Code { get { return DbSystemParameters.CountryCodes.SG; } }
        public override string Name { get { return Trl.T("Singapore"); } }

        #endregion Override Members
    }
}
