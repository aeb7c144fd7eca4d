using System.Collections.Generic;
using System.Drawing;

namespace QUAVORIX.FrontEnd.UserInterface.Interfaces {

	/// <summary>
	/// Raised with the list item that was touched.
	/// </summary>
	public delegate void ClickEvent(PosListBoxItem item);
	/// <summary>
	/// This interface defines the events and the behaviour needed for an interactive list
	/// </summary>
	public interface IPosListBox {

		/// <summary>
		/// Empties the list of items.
		/// </summary>
		void Clear();
		#region List Properties
		/// <summary>
		/// Background color of the list
		/// </summary>
		Color BackColor { get; set; }
		/// <summary>
		/// Default background color list items use when not set. Use this to set default colors
		/// (maybe change them depending on current color schema, etc.)
		/// </summary>
		Color DefaultListBackColor { get; set; }
		/// <summary>
		/// Default alternate background color. When alternating colors are not disabled, each item depending
		/// on its position will use this color instead of DefaultListBackColor.
		/// </summary>
		Color DefaultListAlternateBackColor { get; set; }
		/// <summary>
		/// Whether or not alternating colors should be disabled. If set to false, all items will have the
		/// same color from DefaultListBackColor. Otherwise items will alternate colors between
		/// DefaultListBackColor and DefaultListAlternateBackColor depending on their position.
		/// </summary>
		bool DisableAlternateColors { get; set; }
		/// <summary>
		/// Vertical position at which the first item is drawn
		/// </summary>
		int TopIndex {
			get;
			set;
		}
		/// <summary>
		/// Will scroll down, making the last item visible
		/// </summary>
		void ShowLastItem();
		/// <summary>
		/// Will scroll to show an item. If the item doesn't exist, the method will do nothing
		/// </summary>
		/// <param name="item">the item to show</param>
		void ShowItem(PosListBoxItem item);
		#endregion

		/// <summary>
		/// Supply the control with ListBoxItems to be displayed
		/// </summary>
		void AssignListBoxItems(List<PosListBoxItem> items);
		/// <summary>
		/// Supply the control with one ListBoxItem to be displayed
		/// </summary>
		/// <param name="item">The new item</param>
		void AddItem(PosListBoxItem item);

		/// <summary>
		/// Row shown above the items; see PosListBoxItem.IsHeader.
		/// </summary>
		PosListBoxItem Header { get; set; }
		
		/// <summary>
		/// Raised when an item as touched once
		/// </summary>
		event ClickEvent ListClick;
		/// <summary>
		/// Raised when an item is touched twice
		/// </summary>
		event ClickEvent ListDoubleClick;
	}
}
