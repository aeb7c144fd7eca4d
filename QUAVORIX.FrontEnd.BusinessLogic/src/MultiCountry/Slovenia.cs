/*
 * Slovenia supplies only the SI code and its translated name. All other behaviour comes from
 * AMultiCountry with the given VAT system.
 */
using QUAVORIX.Core.DataClasses;
using QUAVORIX.FrontEnd.BusinessLogic.VATs;
using QUAVORIX.Translation;

namespace QUAVORIX.FrontEnd.BusinessLogic.MultiCountry
{
    public class Slovenia : AMultiCountry
    {
        internal Slovenia(IVATSystem vatSystem) : base(vatSystem) { }

        #region Override Members

        public override DbSystemParameters.CountryCodes Code { get { return DbSystemParameters.CountryCodes.SI; } }
        public override string Name { get { return Trl.T("Slovenia"); } }

        #endregion Override Members
    }
}
