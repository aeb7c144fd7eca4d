/*
 * Holds constant string keys that name the info panel values used during a divide or split.
 */
namespace QUAVORIX.FrontEnd.UserInterface.Interfaces {
	public class DivideIntoInfoPanel {

		public const string DivideInProgressInfo = "divide-in-progress";
		public const string SplitGlobalTotalInfo = "split-global-total";
		public const string SplitNumInfo = "split-num";
		public const string SplitToPayInfo = "split-to-pay";
	}
}
