/*
 * Wraps a WinForms Label so that it satisfies ILabel through the Text property it inherits.
 */
using System.Windows.Forms;

namespace QUAVORIX.FrontEnd.UserInterface.Interfaces {
	public class PosLabel : Label, ILabel {
		public PosLabel() {
		}

	}
}
