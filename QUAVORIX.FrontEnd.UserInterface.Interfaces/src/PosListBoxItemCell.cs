using System.Drawing;

namespace QUAVORIX.FrontEnd.UserInterface.Interfaces {
	/// <summary>
	/// An simple class that defines the properties of an item inside a listbox (i.e. description, amount)
	/// Used currently by HHLayout and WeightbalanceSubLayout
	/// </summary>
	public class PosListBoxItemCell {
		/// <summary>
		/// Every cell starts with its own grid with all borders off.
		/// </summary>
		public PosListBoxItemCell(string text, ContentAlignment alignment, int widthPercent) {
			this.Text = text;
			this.Alignment = alignment;
			this.WidthPercent = widthPercent;
			this.DrawGrid = new PosListBoxItemCellDrawGrid();
		}

		public PosListBoxItemCell(object value, string text, ContentAlignment alignment, int widthPercent)
			: this(text, alignment, widthPercent) {
			this.Value = value;
		}

		/// <summary>
		/// Shallow copy: Value and DrawGrid stay shared with the original.
		/// </summary>
		public PosListBoxItemCell GetACopy() {
			return (PosListBoxItemCell)this.MemberwiseClone();
		}

		/// <summary>
		/// Calculates the possible cell background and text color based on the foreColor
		/// </summary>
		/// <param name="selected">if the item is selected</param>
		/// <param name="foreColor">default foreColor</param>
		/// <param name="cellForeColor">calculated foreColor</param>
		/// <param name="cellBackColor">calculated backColor</param>
		public void GetCellColors(bool selected, Color foreColor, out Color cellForeColor, out Color cellBackColor) {
			// An empty cell colour leaves the item colour in place; a set one swaps roles when
			// selected.
			cellForeColor = foreColor;
			cellBackColor = Color.Transparent;
			if (!this.ForeColor.IsEmpty) {
				if (selected) {
					// Selected rows invert, so the cell fore colour fills the background.
					cellBackColor = this.ForeColor;
				} else {
					cellForeColor = this.ForeColor;
				}
			}
			// Runs after the fore colour step, so with both set and selected, the fore colour
			// comes from BackColor.
			if (!this.BackColor.IsEmpty) {
				if (selected) {
					cellForeColor = this.BackColor;
				} else {
					cellBackColor = this.BackColor;
				}
			}
		}

		/// <summary>
		/// The text alignment of the cell
		/// </summary>
		public ContentAlignment Alignment;
		/// <summary>
		/// How much width from the outer listbox should be consumed by the cell
		/// </summary>
		public int WidthPercent;
		/// <summary>
		/// The displayed text
		/// </summary>
		public string Text;
		/// <summary>
		/// Optional: a custom value object, can be any object
		/// </summary>
		public object Value;
		/// <summary>
		/// Optional: draw borders around cell
		/// </summary>
		public PosListBoxItemCellDrawGrid DrawGrid;
		/// <summary>
		/// If set, will applied the specified BackColor to the Cell. otherwise will use the item Backcolor
		/// </summary>
		public Color BackColor;
		/// <summary>
		/// If set, will applied the specified ForeColor to the Cell. otherwise will use the item Forecolor
		/// </summary>
		public Color ForeColor;
		/// <summary>
		/// if set, will draw the header cell text inside a button (listorder)
		/// </summary>
		public bool SortableHeader = false;

	}
}
