/*
 * Sets up distribution-group editing. On Load the form creates a presenter bound to itself, sends
 * the presenter's notifications to a message box, and hands it the form's dbController. Grid cell
 * edits are then passed to that same presenter. The item grid and the search grid each get a fixed
 * sort order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using QUAVORIX.Admin.Components;

namespace QUAVORIX.Admin
{
    public partial class MediaDistrGroupsForm : FormBase, IMediaDistributionGroupsForm
    {
        public MediaDistrGroupsForm()
        {
            InitializeComponent();
        }

        private IMediaDistrGroupsPresenter _presenter;

        public List<IDbControl> DbControls 
        { 
            // Builds a new list on each read.
            get { return Controls.GetAllControlsOfType<IDbControl>().ToList(); } 
        }

        public DbGrid GrdItems
        {
            get{return grdItems;}
        }

        public QUAVORIXListViewUserControl MediaDistrListUserControlView
        {
            get {return mediaDistrListUserControlView;}
        }

        #region EventHandlers

        private void MediaDistributionGroupsForm_Load(object sender, EventArgs e)
        {
            // _presenter stays null until Load runs, so the grid handler depends on Load having
            // fired first.
            _presenter = new MediaDistrGroupsPresenter(this);
            // Subscribing before Load lets messages raised while loading reach the message box.
            _presenter.OnNotifyEvent += new NotifyMessage.NotifyMessageDelegate((s, ev) => QUAVORIXMessageBox.Show(ev.Text, ev.Caption, ev.Buttons, ev.Icon));
            _presenter.Load(dbController);
        }

        private void vwItems_CellValueChanged(object sender, DevExpress.XtraGrid.Views.Base.CellValueChangedEventArgs e)
        {
            _presenter.CellValueChanged(sender, e);
        }

        #endregion

        private void grdItems_CustomizeSearch(QUAVORIX.DbHelper.SqlParser sql)
        {
            // Replaces the order clause so item rows sort by shop, then till type, then till.
            sql.OrderBy = "shop_id_lookup, till_type, till_id_lookup";
        }

        private void MediaDistrGroupsForm_FillingSearchGrid(DevExpress.XtraGrid.GridControl grdSearch, DevExpress.XtraGrid.Views.Grid.GridView vwSearch)
        {
            ApplySpecialSortToSearchGrid("CODE", DbSortMode.Default);
        }
    }
}
