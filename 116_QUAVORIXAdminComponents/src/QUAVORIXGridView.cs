using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;

namespace QUAVORIX.Admin.Components
{
    /// <summary>
    /// The grid view of the Admin forms (registered by QUAVORIXGridViewInfoRegistrator).
    /// </summary>
    public class QUAVORIXGridView : GridView
    {
        public QUAVORIXGridView()
        {
        }

        public QUAVORIXGridView(GridControl grid) : base(grid)
        {
        }
    }
}
