/*
 * Chinese profile that refuses further payments once the transaction's non-refundable vouchers
 * exceed its total; all other hooks keep their base behaviour.
 */
using QUAVORIX.Core.DataClasses;
using QUAVORIX.FrontEnd.BusinessLogic.VATs;
using QUAVORIX.Translation;

namespace QUAVORIX.FrontEnd.BusinessLogic.MultiCountry {
	public class Cina : AMultiCountry {
		internal Cina(IVATSystem vatSystem) : base(vatSystem) { }
		public override DbSystemParameters.CountryCodes Code { get { return DbSystemParameters.CountryCodes.CN; } }
		public override string Name { get { return Trl.T("China"); } }

		public override bool IsTransactionAlreadyPaidAndCantAddNewPayment(Transaction transaction) {
			// Replaces the base default, which always allows a new payment.
			return transaction.HasAnyVouchersWithNoRefundCashExceedTotal();
		}
	}
}
