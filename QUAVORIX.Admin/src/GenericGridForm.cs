using System.Data;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using QUAVORIX.Translation;

namespace QUAVORIX.Admin
{
    /// <summary>
    /// Modal window that shows a table in a grid (captions as the table's column captions) with a
    /// Close button. The caller can reach the view through VwDetails.
    /// </summary>
    public class GenericGridForm : XtraForm
    {
        private GridControl grdDetails;
        private GridView vwDetails;
        private SimpleButton btnClose;

        public GenericGridForm()
        {
            vwDetails = new GridView();
            grdDetails = new GridControl();
            btnClose = new SimpleButton();
            SuspendLayout();
            grdDetails.MainView = vwDetails;
            grdDetails.ViewCollection.Add(vwDetails);
            vwDetails.GridControl = grdDetails;
            vwDetails.OptionsView.ShowGroupPanel = false;
            grdDetails.Location = new Point(8, 8);
            grdDetails.Size = new Size(684, 400);
            grdDetails.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            grdDetails.Name = "grdDetails";
            btnClose.Text = Trl.T("Close");
            btnClose.DialogResult = DialogResult.Cancel;
            btnClose.Location = new Point(592, 416);
            btnClose.Size = new Size(100, 32);
            btnClose.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            btnClose.Name = "btnClose";
            ClientSize = new Size(700, 456);
            Controls.Add(grdDetails);
            Controls.Add(btnClose);
            CancelButton = btnClose;
            MinimizeBox = false;
            ShowInTaskbar = false;
            Name = "GenericGridForm";
            ResumeLayout(false);
        }

        public GridView VwDetails
        {
            get { return vwDetails; }
        }

        /// <summary>
        /// Shows the table; the columns take the table's captions and fit their content. Cells can
        /// be changed only when editable is set.
        /// </summary>
        public void SetupDetailsGrid(DataTable source, bool editable)
        {
            grdDetails.DataSource = source;
            vwDetails.PopulateColumns();
            vwDetails.OptionsBehavior.Editable = editable;
            foreach (GridColumn column in vwDetails.Columns)
            {
                DataColumn dataColumn = source.Columns[column.FieldName];
                if (dataColumn != null)
                    column.Caption = dataColumn.Caption;
            }
            vwDetails.BestFitColumns();
        }
    }
}
