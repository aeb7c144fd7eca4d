/*
 * The United States supplies the US code and its translated name and reports manual weight input
 * as not allowed. Everything else comes from AMultiCountry with the given VAT system.
 */
using QUAVORIX.Core.DataClasses;
using QUAVORIX.FrontEnd.BusinessLogic.VATs;
using QUAVORIX.Translation;

namespace QUAVORIX.FrontEnd.BusinessLogic.MultiCountry
{
    public class UnitedStates : AMultiCountry
    {
        internal UnitedStates(IVATSystem vatSystem) : base(vatSystem) { }

        #region Override Members

        public override DbSystemParameters.CountryCodes Code { get { return DbSystemParameters.CountryCodes.US; } }
        public override string Name { get { return Trl.T("United States"); } }

        public override bool IsManualWeightInputAllowed { get { return false; } }

        #endregion Override Members
    }
}
