using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Registrator;
using DevExpress.XtraGrid.Views.Base;

namespace QUAVORIX.Admin.Components
{
    /// <summary>
    /// Registers the QUAVORIXGridView with a QUAVORIXGridControl.
    /// </summary>
    public class QUAVORIXGridViewInfoRegistrator : GridInfoRegistrator
    {
        public override string ViewName => "QUAVORIXGridView";

        public override BaseView CreateView(GridControl grid) => new QUAVORIXGridView(grid);
    }
}
