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
            DataSourceChanged += FitColumns;
        }

        public QUAVORIXGridView(GridControl grid) : base(grid)
        {
            DataSourceChanged += FitColumns;
        }

        /// <summary>
        /// When true the columns are fitted to their contents each time new rows are shown.
        /// </summary>
        public bool BestFitEnabled { get; set; }

        private void FitColumns(object sender, System.EventArgs e)
        {
            if (BestFitEnabled)
                BestFitColumns();
        }
    }
}
