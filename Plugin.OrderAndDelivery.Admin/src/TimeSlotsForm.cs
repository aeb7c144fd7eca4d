/*
 * Checks a time slot set's input through dbController_CheckUserInput, which the designer wires to
 * the controller's CheckUserInput event. For each time slot row, it totals the capacities of that
 * row's production center detail rows and compares the total with the slot's own capacity.
 */
using DevExpress.XtraGrid.Views.Grid;
using Plugin.OrderAndDelivery.SharedClasses;
using System;
using System.Windows.Forms;
using QUAVORIX.Admin;
using QUAVORIX.Admin.Components;
using QUAVORIX.Translation;

namespace Plugin.OrderAndDelivery.Admin
{
    public partial class TimeSlotsForm : FormBase
    {
        public TimeSlotsForm()
        {
            InitializeComponent();
        }

        bool dbController_CheckUserInput()
        {
            for (int i = 0; i < vwTimeSlots.RowCount; i++)
            {
                var row = vwTimeSlots.GetDataRow(i);
                if (row != null)
                {
                    decimal groupValue = Convert.ToDecimal(row["VALUE"]);
                    decimal sum = 0;

                    // Detail relation 0 is the production center child grid. When no detail view
                    // is returned, the sum stays 0 and the row passes.
                    GridView productionCentersView = vwTimeSlots.GetDetailView(i, 0) as GridView;

                    if (productionCentersView != null)
                    {
                        for (int j = 0; j < productionCentersView.RowCount; j++)
                        {
                            var prodCenterRow = productionCentersView.GetDataRow(j);
                            if (prodCenterRow != null)
                            {
                                sum += Convert.ToDecimal(prodCenterRow["VALUE"]);
                            }
                        }
                    }

                    // Equal totals pass. For example, a slot of 10 with centers of 4 and 7 gives
                    // 11 and fails.
                    if (sum > groupValue)
                    {
                        QUAVORIXMessageBox.Show(Trl.T(@"Sum of Production Center values for record [{0} from {1} to {2}] is {3} that is greater than the value of that record ({4})", vwTimeSlots.GetRowCellDisplayText(i, "DAY_OF_WEEK"), vwTimeSlots.GetRowCellDisplayText(i, "START_TIME"), vwTimeSlots.GetRowCellDisplayText(i, "END_TIME"), sum, groupValue), 
                            Trl.T("Error"),
                            MessageBoxButtons.OK, 
                            MessageBoxIcon.Error);
                        // The check stops at the first failing row, so each call reports only one
                        // error.
                        return false;
                    }
                }
            }

            return true;
        }
    }
}
