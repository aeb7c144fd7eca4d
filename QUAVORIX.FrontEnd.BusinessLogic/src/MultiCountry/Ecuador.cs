/*
 * Ecuadorian profile that sets only the country code and name and keeps every base rule.
 */
using QUAVORIX.Core.DataClasses;
using QUAVORIX.FrontEnd.BusinessLogic.VATs;
using QUAVORIX.Translation;

namespace QUAVORIX.FrontEnd.BusinessLogic.MultiCountry {
	public class Ecuador : AMultiCountry {
		internal Ecuador(IVATSystem vatSystem) : base(vatSystem) {}
		public override DbSystemParameters.CountryCodes Code { get { return DbSystemParameters.CountryCodes.EC; } }
		public override string Name { get { return Trl.T("Ecuador"); } }
	}
}
