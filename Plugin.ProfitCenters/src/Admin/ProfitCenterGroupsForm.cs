/*
 * Edits profit center group records through the base form's code and description editors, and
 * applies the base form's sort on the CODE column whenever the search grid is filled.
 */
using System.Windows.Forms;
using QUAVORIX.Admin.Components;
using QUAVORIX.Admin;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraEditors.Controls;
using DevExpress.LookAndFeel;

namespace Plugin.ProfitCenters.Admin
{
    public partial class ProfitCenterGroupsForm : FormBase
    {
        public ProfitCenterGroupsForm()
        {
            InitializeComponent();
        }

        private void ProfitCenterGroupsForm_FillingSearchGrid(GridControl grdSearch, GridView vwSearch)
        {
            ApplySpecialSortToSearchGrid("CODE", DbSortMode.Default);
        }
    }
}
