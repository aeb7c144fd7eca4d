/*
 * Builds the form's layout through InitializeComponent, then changes only how the sale-type column
 * is displayed, replacing numeric codes with labels while the stored value stays unchanged.
 */
namespace Plugin.EpsonFP90IIIRT.Admin
{
    using DevExpress.XtraGrid.Views.Base;
    using System.Windows.Forms;
    using QUAVORIX.Admin.Components;
    using QUAVORIX.Utilities;

    public partial class RTParametersForm : FormBase
    {

        public RTParametersForm()
        {
            InitializeComponent();
        }



        private void vwRTVat_CustomDrawCell(object sender, RowCellCustomDrawEventArgs e)
        {
            if (e.Column.FieldName == "RT_SALE_TYPES")
            {
                var row = this.vwRTVat.GetDataRow(e.RowHandle);

                // Rows with no backing data row, such as the new-item row, are drawn with default
                // text.
                if (row == null) return;

                var val = SafeConvert.ToInt32(row["RT_SALE_TYPES"]);

                // Code 1 shows "Beni" and code 2 shows "Servizi"; 0 and any other value keep the
                // default text.
                if (val == 0)
                {
                    return;
                }
                else if (val == 1)
                {
                    e.DisplayText = "Beni";
                }
                else if ((val == 2))
                {
                    e.DisplayText = "Servizi";
                }
            }   
        }
    }
}
