/*
 * Bolivian profile that changes only the country code and name; every other rule comes from the
 * base class.
 */
using QUAVORIX.Core.DataClasses;
using QUAVORIX.FrontEnd.BusinessLogic.VATs;
using QUAVORIX.Translation;

namespace QUAVORIX.FrontEnd.BusinessLogic.MultiCountry {
	public class Bolivia : AMultiCountry {
		internal Bolivia(IVATSystem vatSystem) : base(vatSystem) { }
		public override DbSystemParameters.CountryCodes Code { get { return DbSystemParameters.CountryCodes.BO; } }
		public override string Name { get { return Trl.T("Bolivia"); } }
	}
}
