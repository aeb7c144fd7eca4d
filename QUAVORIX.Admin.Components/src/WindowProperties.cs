/*
 * Holds saved window layout values, a column width array and a search grid width, set through
 * either constructor.
 */
namespace QUAVORIX.Admin.Components
{
	public class WindowProperties
	{
		public int[] ColumnWidhts;
		public int SearchGridWidth;
        public WindowProperties()
        {
        }
        public WindowProperties(int[] columnWidths, int searchGridWidth)
        {
            ColumnWidhts = columnWidths;
            SearchGridWidth = searchGridWidth;
        }
    }
}
