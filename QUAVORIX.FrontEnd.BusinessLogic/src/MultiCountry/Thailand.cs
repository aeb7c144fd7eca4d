/*
 * Thailand supplies only the TH code and its translated name. All other behaviour comes from
 * AMultiCountry with the given VAT system.
 */
using QUAVORIX.Core.DataClasses;
using QUAVORIX.FrontEnd.BusinessLogic.VATs;
using QUAVORIX.Translation;

namespace QUAVORIX.FrontEnd.BusinessLogic.MultiCountry
{
    public class Thailand : AMultiCountry
    {
        internal Thailand(IVATSystem vatSystem) : base(vatSystem) { }

        #region Override Members

        public override DbSystemParameters.CountryCodes Code { get { return DbSystemParameters.CountryCodes.TH; } }
        public override string Name { get { return Trl.T("Thailand"); } }

        #endregion Override Members
    }
}
