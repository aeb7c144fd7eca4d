using System.Collections.Generic;
using QUAVORIX.FrontEnd.Terminal;
using QUAVORIX.FrontEnd.UserInterface.Interfaces;

namespace QUAVORIX.FrontEnd.TerminalServer
{
	/// <summary>
	/// For each page of split meal buttons (grids)
	/// </summary>
	class RemoteSplitMealForm : RemoteSplitterForm
	{
		public RemoteSplitMealForm()
			: base()
		{
			// Split meal has no guest counts, so the guest-move buttons and guest labels of the
			// splitter form are hidden.
			btnMoveGuestsLeft.Visible = false;
			btnMoveGuestsRight.Visible = false;
			lblGuests1.Visible = false;
			lblGuests2.Visible = false;
		}
	}
	
	/// <summary>
	/// Form for RemoteTransactionModes.
	/// </summary>
	class RemoteTransactiralvoTorForm : RemoteChoiceListForm
	{
		/// <summary>
		/// Provides access to the internally managed listbox
		/// </summary>
		public RemoteListBox LbList { get { return lbList; } }


		public void SetupForm(ChoiceListParameters p)
		{
			// Replaces a null line list with an empty one before the base setup runs.
			if (p.CellLines == null)
				p.CellLines = new List<ChoiceListLine>();

			base.SetupForm(p);
		}
	}
}
