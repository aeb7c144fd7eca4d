/*
 * Canadian profile that refuses manual weight entry and rounds tax individually; all other
 * behaviour comes from the base class.
 */
using QUAVORIX.Core.DataClasses;
using QUAVORIX.FrontEnd.BusinessLogic.VATs;
using QUAVORIX.Translation;

namespace QUAVORIX.FrontEnd.BusinessLogic.MultiCountry {
	public class Canada : AMultiCountry {
		internal Canada(IVATSystem vatSystem) : base(vatSystem) { }
		public override bool IsManualWeightInputAllowed { get { return false; } }
		public override bool IsTaxRoundIndividually { get { return true; } }
		public override DbSystemParameters.CountryCodes Code { get { return DbSystemParameters.CountryCodes.CA; } }
		public override string Name { get { return Trl.T("Canada"); } }
	}
}
