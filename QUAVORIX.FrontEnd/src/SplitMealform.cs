using System.Windows.Forms;
using QUAVORIX.FrontEnd.SharedClasses;
using QUAVORIX.FrontEnd.UserInterface.Interfaces;
using QUAVORIX.FrontEnd.UserInterface;
using QUAVORIX.FrontEnd.UserInterface.Controls;
using QUAVORIX.Translation;
using QUAVORIX.Core.DataClasses;
using QUAVORIX.FrontEnd.BusinessLogic;

/* 
 * Moves the selected group to a second form.
 * This mainly is used for split-meal.
 * */

namespace QUAVORIX.FrontEnd
{
	public partial class SplitMealForm : SplitterForm
	{
		/// <summary>
		/// Guest controls from SplitterForm are hidden, so this screen moves only items between the
		/// two lists.
		/// </summary>
		public SplitMealForm()
		{
			InitializeComponent();
                  btnMoveGuestsLeft.Visible = false;
			btnMoveGuestsRight.Visible = false;
			lblGuests2.Visible = false;
			lblGuests1.Visible = false;
		}
	}
}
