/*
 * Holds constant string keys for the info panel values shown during a multisplit: whether it is in
 * progress, the current and other transaction amounts, and the total.
 */
namespace QUAVORIX.FrontEnd.UserInterface.Interfaces {
	public class MultiSplitInfoPanel {

		public const string MultisplitInProgressInfo = "multisplit-in-progress";
		public const string MultisplitCurrtransAmountInfo = "multisplit-currtrans-amount";
		public const string MultisplitOthertransAmountInfo = "multisplit-othertrans-amount";
		public const string MultisplitTotalAmountInfo = "multisplit-total-amount";
	}
}
