/*
 * Wraps a DbGrid in a user control that keeps rows ordered by an integer priority column, with
 * buttons to move the focused row up or down and to delete the selected rows. Setting DbController
 * wires its events, and from then on the controller drives the weight bookkeeping. After setup,
 * the view is sorted ascending on the priority column. Loading a record collects the priorities
 * already in use, clearing resets them, and every insert or update first renumbers the rows in
 * view order. New and renumbered rows take their values from the weight property, which skips any
 * value held in the shared set of used weights.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraGrid.Columns;
using QUAVORIX.SharedData.DbData;
using QUAVORIX.Utilities;

namespace QUAVORIX.Admin.Components
{
    public partial class DbGridWithPriority : UserControl
    {
        public DbGridWithPriority()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Registers the control with the given container before building the child controls.
        /// </summary>
        public DbGridWithPriority(System.ComponentModel.IContainer container)
        {
            container.Add(this);
            InitializeComponent();
        }

        private string _fldNamePriority;

        [Category("QUAVORIX Admin")]
        [Description("Name of the integer column holding priority weight")]
        public string FldNamePriority
        {
            get
            {
                // A null or empty setting falls back to the column name PRIORITY.
                if (!string.IsNullOrEmpty(_fldNamePriority))
                {
                    return _fldNamePriority;
                }
                else
                {
                    return "PRIORITY";
                }
            }
            set { _fldNamePriority = value; }
        }

        [Category("QUAVORIX Admin"),
        Description("The DbController object that owns the grid.")]
        public DbController DbController
        {
            get { return MyGrid.DbController;}
            set
            {
                // Handlers are detached from the previous controller first, so replacing it does
                // not leave the old controller calling into this control.
                if (MyGrid?.DbController != null)
                {
                    MyGrid.DbController.AfterSetupControls -= dbController_AfterSetupControls;
                    MyGrid.DbController.BeforeInsert -= RebaseWeights;
                    MyGrid.DbController.BeforeUpdate -= RebaseWeights;
                    MyGrid.DbController.LoadExtraRecordData -= dbController_LoadExtraRecordData;
                    MyGrid.DbController.ClearExtraControls -= dbController_ClearExtraControls;
                }

                MyGrid.DbController = value;
                MyGrid.DbController.AfterSetupControls += dbController_AfterSetupControls;
                MyGrid.DbController.BeforeInsert += RebaseWeights;
                MyGrid.DbController.BeforeUpdate += RebaseWeights;
                MyGrid.DbController.LoadExtraRecordData += dbController_LoadExtraRecordData;
                MyGrid.DbController.ClearExtraControls += dbController_ClearExtraControls;
            }
        }

        [Category("QUAVORIX Admin"),
        Description("The name of the table managed by the grid.")]
        public string DbTableName
        {
            get { return this.MyGrid.DbTableName; }
            set { this.MyGrid.DbTableName = value; }
        }
        [Category("QUAVORIX Admin"),
        Description("The name of the foreign key field that joins the grid table to the master table."),
        DefaultValue("")]
        public string ForeignKeyField
        {
            get { return this.MyGrid.ForeignKeyField; }
            set { this.MyGrid.ForeignKeyField = value; }
        }

        public DbGrid MyGrid;

        [Category("QUAVORIX Admin"),
        Description("The list of columns handled in the grid"),
        DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public GridColumnDataCollection DbColumns
        {
            get { return this.MyGrid.DbColumns; }
        }

        private void btnUp_Click(object sender, EventArgs e)
        {
            SwitchRows(myView.FocusedRowHandle, myView.FocusedRowHandle - 1);
        }

        private void btnDown_Click(object sender, EventArgs e)
        {
            SwitchRows(myView.FocusedRowHandle, myView.FocusedRowHandle + 1);
        }

        private void btnDelete_Click(object sender, EventArgs e)
        {
            // Rows are deleted from the highest handle down, so each deletion leaves the lower
            // handles still to be deleted unchanged; with rows 2 and 5 selected, row 5 goes first
            // and row 2 stays valid.
            foreach (int rh in myView.GetSelectedRows().OrderByDescending(h => h))
            {
                myView.DeleteRow(rh);
            }
        }

        private void dbController_AfterSetupControls()
        {
            myView.SortInfo.Clear();
            // Sorting on priority makes the visible row order the priority order, which SwitchRows
            // and RebaseWeights both depend on.
            myView.SortInfo.Add(myView.Columns[FldNamePriority], DevExpress.Data.ColumnSortOrder.Ascending);
        }

        private void myView_InitNewRow(object sender, DevExpress.XtraGrid.Views.Grid.InitNewRowEventArgs e)
        {
            DataRow drv = myView.GetDataRow(e.RowHandle);
            if (drv != null)
            {
                // Postfix use reads the next unused weight and then stores one more as the new
                // maximum, marking it used; with used weights {0,1,2} and a maximum of 2, the row
                // gets 3 and 4 is recorded.
                drv[FldNamePriority] = weight++;      // Add a new priority to the new row
            }
        }

        private void dbController_LoadExtraRecordData(DbDataRecord record)
        {
            var myWeightedTable = record.GetTable(DbTableName);
            InitWeightsManagement(myWeightedTable);
        }

        private void dbController_ClearExtraControls()
        {
            ResetWeights();
        }

        private void SwitchRows(int rhFrom, int rhTo)
        {
            // Moving acts only when exactly one row is selected; otherwise the click does nothing.
            if (myView.GetSelectedRows().Count() == 1)
            {
                var myView = this.myView;
                myView.GridControl.Focus();
                // At this moment we have an ascended sorted object. Set new priority value to selected row.
                if ((rhTo > myView.DataRowCount - 1) || (rhTo < 0))
                {
                    return;
                }
                // Beyond this point rhTo lies in 0 to DataRowCount - 1, so both rows exist.
                var drFrom = myView.GetDataRow(rhFrom);
                var drTo = myView.GetDataRow(rhTo);
                // Swapping the two priority values makes the ascending sort swap the rows'
                // positions on screen.
                var itemp = drFrom[FldNamePriority];
                drFrom[FldNamePriority] = drTo[FldNamePriority];          // From Bottom to Top one
                drTo[FldNamePriority] = itemp;
                // Focus follows the moved row, so repeated clicks keep moving the same record.
                myView.FocusedRowHandle = rhTo;           // Reactualise the user interfaces
            }
        }

        private void InitWeightsManagement(DbDataTable myWeightedTable)
        {
            ResetWeights();
            if (myWeightedTable != null)
            {
                for (var i = 0; i < myWeightedTable.RecordCount; i++)
                {
                    // Every distinct priority in the loaded table is recorded as used, and the
                    // largest becomes the starting maximum. Because the maximum starts at 0,
                    // negative values never lower it.
                    var cur = SafeConvert.ToInt32(myWeightedTable.GetRecord(i)[FldNamePriority]);
                    if (!_currentlyUsedWeights.Contains(cur))
                    {
                        _currentlyUsedWeights.Add(cur);
                    }
                    if (_maxWeight < cur)
                    {
                        _maxWeight = cur;
                    }
                }
            }
        }

        private void ResetWeights()
        {
            _maxWeight = 0;
            _currentlyUsedWeights.Clear();
        }

        private bool RebaseWeights()
        {
            // Starts numbering from the smallest free weight, which this assignment also marks as
            // used.
            weight = minUsableWeight;
            for (var cpt = 0; cpt < myView.DataRowCount; cpt++)     // we're starting from 0
            {
                // Rows are visited in view order, which is ascending priority, and each weight++
                // yields a larger unused value, so the relative order is kept.
                myView.GetDataRow(cpt)[FldNamePriority] = weight++;
            }

            // Always returns true, whatever the rows held.
            return true;
        }

        protected int minUsableWeight
        {
            get
            {
                var res = 0;
                // Finds the smallest non-negative weight not yet used; for {0,1,3} this gives 2.
                while (_currentlyUsedWeights.Contains(res))
                {
                    res++;
                }
                return res;
            }
        }

        protected int weight
        {
            get
            {
                // Advances the stored maximum past every used value before returning it, so the
                // result is never in the used set.
                while (_currentlyUsedWeights.Contains(_maxWeight))
                    _maxWeight++;
                return _maxWeight;
            }
            set
            {
                _maxWeight = value;
                // The assigned value becomes the new maximum and is marked used, so the next read
                // starts above it.
                if (!_currentlyUsedWeights.Contains(_maxWeight))
                {
                    _currentlyUsedWeights.Add(_maxWeight);
                }
            }
        }

        /// <summary>
        /// Holds the weights treated as taken, and is filled from the loaded record and by each
        /// weight assignment.
        /// </summary>
        private SortedSet<int> _currentlyUsedWeights = new SortedSet<int>();
        private int _maxWeight;
    }
}
