using System;
using System.Data;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using QUAVORIX.FrontEnd.Server;
using QUAVORIX.SharedData.DbData;
using QUAVORIX.Translation;

namespace QUAVORIX.DbUpdate
{
    /// <summary>
    /// Shows the database version of every component (ad_db_versions, as the front-end server's
    /// DbUpdate engine reads it), with a button to read them again.
    /// </summary>
    public class AdDbVersionsTab : XtraUserControl
    {
        private readonly GridControl grdVersions;
        private readonly GridView vwVersions;
        private readonly SimpleButton btnRefresh;
        private string dbAlias;
        private IFrontEndDbAccess frontEndServer;
        private IAdminDbAccess server;

        public AdDbVersionsTab()
        {
            vwVersions = new GridView();
            grdVersions = new GridControl { MainView = vwVersions, Dock = DockStyle.Fill };
            grdVersions.ViewCollection.Add(vwVersions);
            vwVersions.GridControl = grdVersions;
            vwVersions.OptionsBehavior.Editable = false;
            vwVersions.OptionsView.ShowGroupPanel = false;
            btnRefresh = new SimpleButton { Text = Trl.T("Refresh"), Dock = DockStyle.Bottom, Height = 30 };
            btnRefresh.Click += (sender, e) => LoadVersions();
            Controls.Add(grdVersions);
            Controls.Add(btnRefresh);
        }

        /// <summary>
        /// Keeps the connections; with loadNow the versions are read at once, otherwise on Refresh.
        /// </summary>
        public void Setup(string dbAlias, IFrontEndDbAccess frontEndServer, IAdminDbAccess server, bool loadNow)
        {
            this.dbAlias = dbAlias;
            this.frontEndServer = frontEndServer;
            this.server = server;
            if (loadNow)
                LoadVersions();
        }

        private void LoadVersions()
        {
            if (frontEndServer == null)
                return;
            try
            {
                DataTable versions = frontEndServer.GetComponentsDbVersions(dbAlias);
                grdVersions.DataSource = versions;
                vwVersions.PopulateColumns();
            }
            catch (Exception ex)
            {
                XtraMessageBox.Show(FindForm(), ex.Message, Trl.T("Database versions"), MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
    }
}
