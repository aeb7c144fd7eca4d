/*
 * Handles the FillingSearchGrid event, wired in InitializeComponent, by having the base form sort
 * the search grid's CODE column alphanumerically.
 */
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using QUAVORIX.Admin.Components;

namespace QUAVORIX.Admin
{
  public partial class CostCentersForm : FormBase
  {
    private void CostCentersForm_FillingSearchGrid(GridControl grdSearch, GridView vwSearch)
    {
      ApplySpecialSortToSearchGrid("CODE", DbSortMode.Alphanumeric);
    }
  }
}
