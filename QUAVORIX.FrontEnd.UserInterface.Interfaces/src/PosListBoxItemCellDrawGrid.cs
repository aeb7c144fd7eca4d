/*
 * Holds four flags that choose which borders are drawn around a list box cell.
 */
namespace QUAVORIX.FrontEnd.UserInterface.Interfaces {
	public class PosListBoxItemCellDrawGrid {
		public PosListBoxItemCellDrawGrid() {
		}
		public bool DrawTop;
		public bool DrawRight;
		public bool DrawLeft;
		public bool DrawBottom;
	}
}
