using System;
using System.Collections.Generic;
using System.Text;
using System.Drawing;

namespace QUAVORIX.FrontEnd.UserInterface.Interfaces {
	/// <summary>
	/// An item, that can be displayed inside a IPosList-derived control
	/// </summary>
	public class PosListBoxItem {
		/// <summary>
		/// Cells, font and colours are left unset here; a row without cells falls back to
		/// Description and Amount.
		/// </summary>
		public PosListBoxItem(int tillID, int itemID, int level, bool selected) {
			this.TillID = tillID;
			this.ItemID = itemID;
			this.Level = level;
			this.Selected = selected;
		}

		/// <summary>
		/// Creates the cell list on first use and returns the same cell so callers can go on
		/// setting it.
		/// </summary>
		public PosListBoxItemCell AddItemCell(PosListBoxItemCell cell) {
			if (this.ItemCells == null) {
				this.ItemCells = new List<PosListBoxItemCell>();
			}
			this.ItemCells.Add(cell);
			return cell;
		}

		/// <summary>
		/// Throws if no cell was ever added, since ItemCells stays null until AddItemCell.
		/// </summary>
		public PosListBoxItemCell GetItemCell(int cellNumber) {
			return this.ItemCells[cellNumber];
		}

		public enum DrawCheckStyles {
			None,
			DrawSmall,
			EmptySmall,
			DrawBig,
			EmptyBig
		}

		/// <summary>
		/// Visible, if course order not set to intmin
		/// </summary>
		public bool DrawCourse {
			// int.MinValue marks "no course", so any other value, zero included, is drawn.
			get { return this.CourseOrder != int.MinValue; }
		}

		private string seatNumber = "";
		/// <summary>
		/// max displayed length is 7
		/// </summary>
		public string SeatNumber {
			get { return seatNumber; }
			set {
				// Cuts to seven characters, so "Table12A" is stored as "Table12"; a null value
				// throws.
				this.seatNumber = value.Length > 7 ? value.Substring(0, 7) : value;
			}
		}
		
		public bool DrawSeatNumber {
			// Seat "0" counts as no seat, like empty or blank text.
			get { return this.SeatNumber != "0" && !String.IsNullOrWhiteSpace(this.SeatNumber); }
		}

		public bool DrawPricelevel {
			// Only the empty string hides these; null would still report true.
			get { return this.PricelevelCode != ""; }
		}

		public bool DrawVATPercent {
			get { return this.VATPercent != ""; }
		}


		public enum Tree {
			None,
			Expanded,
			Collapsed
		}
		

		/// <summary>
		/// One line per value, with cell texts replacing Description and Amount when cells exist.
		/// </summary>
		public override string ToString() {
			StringBuilder sb = new StringBuilder();
			if (this.ItemCells == null) {
				sb.AppendLine(this.Description);
				sb.AppendLine(this.Amount);
			} else {
				for (int i = 0; i < this.ItemCells.Count; i++) {
					sb.AppendLine(this.ItemCells[i].Text);
				}
			}
			if (this.Font != null) {
				sb.AppendLine(this.Font.ToString());
			}
			sb.AppendLine(this.ForeColor.ToString());
			sb.AppendLine(this.BackColor.ToString());
			sb.AppendLine(this.Selected.ToString());
			sb.AppendLine(this.Strikeout.ToString());
			sb.AppendLine(this.DotStrikeout.ToString());
			sb.AppendLine(this.DrawSmile.ToString());
			sb.AppendLine(this.DrawCheck.ToString());
			sb.AppendLine(this.CourseOrder.ToString());
			sb.AppendLine(this.SeatNumber);
			sb.AppendLine(this.PricelevelCode);
			sb.AppendLine(this.VATPercent);
			return sb.ToString();
		}

		public PosListBoxItem GetACopy() {
			// The clone shares Font, ItemObject and DescriptionColumnItemCell; only the cell list
			// is rebuilt with copied cells.
			PosListBoxItem item = (PosListBoxItem)this.MemberwiseClone();
			if (this.ItemCells != null) {
				item.ItemCells = new List<PosListBoxItemCell>();
				foreach (PosListBoxItemCell cell in this.ItemCells) {
					item.ItemCells.Add(cell.GetACopy());
				}
			}
			return item;
		}

		/// <summary>
		/// This method has been introduced in order to avoid bug.
		/// Inside the method TabletListBoxGraphicsLayer.LoadData we use ListBoxItemOptimizer that deletes updated items.
		/// For address items one of the members of those item is a continuous incremental number (TransactionId) which is 
		/// the very issue and causes this opmized to give you the dirty results.
		/// </summary>
		public bool HasSameValues(PosListBoxItem i2) {
			// Compares what is drawn, not identity, so TillID, ItemID, Selected and ItemObject
			// play no part.
			if (this.ItemCells == null && i2.ItemCells == null) {
				if (this.Description != i2.Description || this.Amount != i2.Amount) {
					return false;
				}
			} else if (this.ItemCells != null && i2.ItemCells != null) {
				if (this.ItemCells.Count != i2.ItemCells.Count) {
					return false;
				}
				for(int i=0;i<ItemCells.Count;i++) {
					if(ItemCells[i].Text!=i2.ItemCells[i].Text) {
						return false;
					}
				}
			} else {
				// One row with cells and one without never match.
				return false;
			}
			#region Font
			if (this.Font == null && i2.Font != null || this.Font != null && i2.Font == null) {
				return false;
			} else if(this.Font != null && i2.Font != null) {
				// Sizes within 0.01 points count as equal, so 10.0 and 10.005 match.
				if (Font.FontFamily.Name != i2.Font.FontFamily.Name
					|| Math.Abs(Font.Size-i2.Font.Size)>0.01
					|| Font.Style != i2.Font.Style
				) {
					return false;
				}
			}
			#endregion
			if (this.BackColor != i2.BackColor || this.ForeColor != i2.ForeColor) {
				return false;
			}
			if (this.Level != i2.Level || this.Visible != i2.Visible || this.TreeState != i2.TreeState
				|| this.Strikeout != i2.Strikeout || this.DotStrikeout != i2.DotStrikeout || this.DrawSmile != i2.DrawSmile
				|| this.DrawCheck != i2.DrawCheck || this.DrawNotOwner != i2.DrawNotOwner || this.DrawTopLine != i2.DrawTopLine
				|| this.DrawBottomLine != i2.DrawBottomLine || this.CourseOrder != i2.CourseOrder || this.SeatNumber != i2.SeatNumber
				|| this.PricelevelCode != i2.PricelevelCode || this.VATPercent != i2.VATPercent
				) {
				return false;
			}
			return true;
		}

		public bool IsHeader(PosListBoxItem item) {
			// Equals matches on TillID and ItemID only.
			if (!this.Selectable && item.Equals(this)) {
				return true;
			}
			return false;
		}

		public bool IsFooter(PosListBoxItem item) {
			// Throws if either row has no cells.
			if (!this.Selectable && item.ItemCells.Count != this.ItemCells.Count) {
				return true;
			}
			return false;
		}
		
		public override bool Equals(object o) {
			PosListBoxItem item = o as PosListBoxItem;
			if (item == null) {
				return false;
			} else {
				return (TillID == item.TillID && ItemID == item.ItemID);
			}
		}

		public override int GetHashCode() {
			// Matches Equals; with TillID 3 and ItemID 42 the hash is 300042, and large values can
			// overflow into the same hash.
			return (TillID * 100000 + ItemID);
		}
		
		public int TillID;
		public int ItemID;
		/// <summary>
		/// Leave at int.MinValue to hide the course.
		/// </summary>
		public int CourseOrder = int.MinValue;
		public object ItemObject;
		public string PricelevelCode = "";
		public string VATPercent = "";
		public Font Font;

		public string Description;
		public PosListBoxItemCell DescriptionColumnItemCell;
		public string Amount;

		public Color BackColor;
		public Color ForeColor;

		public int Level;
		public bool Selected;
		public bool Strikeout;
		public bool DotStrikeout;

		public bool Selectable = true;
		public bool DrawSmile = false;
		public DrawCheckStyles DrawCheck = DrawCheckStyles.None;
		public bool DrawNotOwner = false;
		public bool DrawTopLine = false;
		public bool DrawBottomLine = false;

		public Tree TreeState = Tree.None;

		/// <summary>
		/// Optional. If set, will replace Description and its adjacent Amount columns
		/// </summary>
		public List<PosListBoxItemCell> ItemCells;
		/// <summary>
		/// For iOS/Android list box controls: if ItemCells is used, this means that will draw ItemCells instead of Description and Amount strings csn be used for table lists to keep their previous integration
		/// </summary>
		public bool DrawItemCellsForDescription = false;

		public bool Visible = true;

		/// <summary>
		/// For iOS/Android list box controls: store the X/Y coords of the last mouseDown event, if we had to draw a link
		/// </summary>
		public Point LinkPoint = new Point(0, 0);
		/// <summary>
		/// For iOS/Android list box controls: store the index of the last clicked item, if we had to draw an item cells
		/// </summary>
		public int ClickedItemCellIndex = -1;

	}
}
