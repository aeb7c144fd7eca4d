/*
 * Lists the rows of AD_ACTIVE_OPERATORS for a chosen set of tills and reloads them every five
 * seconds while the form is visible. On load, the form picks the current shop's tills when online
 * with a shop set, or otherwise the tills of shops that pass the shops filter. It turns those till
 * ids into the grid's extra filter and adds two placeholder entries after it. The timer drives
 * each reload through the grid's database controller, and closing the form stops the timer.
 */
namespace QUAVORIX.Admin
{
    using QUAVORIX.Admin.Components;
    /// <summary>
    /// Read-only monitor over AD_ACTIVE_OPERATORS: toolbar editing is disabled and the view is not
    /// editable, so rows come only from the database refresh.
    /// </summary>
    public class ActiveOperatorsForm : FormBase
    {
        /// <summary>
        /// Never assigned in InitializeComponent, so it stays null and Dispose skips it.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private DbGrid grdActiveOperators;
        private DevExpress.XtraGrid.Views.Grid.GridView vwActiveOperators;
        /// <summary>
        /// Enabled with a 5000 ms interval in InitializeComponent, so it runs from construction
        /// until the form closes.
        /// </summary>
        private System.Windows.Forms.Timer tmActiveOperators;
        public ActiveOperatorsForm()
        {
            InitializeComponent();
        }
        /// <summary>
        /// Copies CONVERSION_DATE from the row above the new one; when there is no data row before
        /// it, as for the first row, the field is left unset.
        /// </summary>
        private void vwActiveOperators_InitNewRow(object sender, DevExpress.XtraGrid.Views.Grid.InitNewRowEventArgs e)
        {
            System.Data.DataRow dataRowBefore = this.vwActiveOperators.GetDataRow(e.RowHandle - 1);
            System.Data.DataRow dataRowCurrent = this.vwActiveOperators.GetDataRow(e.RowHandle);
            if (dataRowBefore != null)
            {
                dataRowCurrent["CONVERSION_DATE"] = dataRowBefore["CONVERSION_DATE"];
            }
        }
        private void tmActiveOperators_Tick(object sender, System.EventArgs e)
        {
            // Skips the reload while the form is hidden, so a hidden form does not query every
            // five seconds.
            if (this.Visible)
            {
                // Clears the grid before reloading so rows of operators who have logged out do not
                // remain.
                this.grdActiveOperators.Clear();
                this.dbController.Update();
            }
        }
        private void ActiveOperatorsForm_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Stops the timer so no tick reloads the grid while the form is closing.
            this.tmActiveOperators.Stop();
        }
        private void ActiveOperatorsForm_Load(object sender, System.EventArgs e)
        {
            // Default query, kept only when the shop-specific query below does not replace it.
            string sql = new QUAVORIX.DbHelper.SqlParser(@"SELECT id FROM tills WHERE shop_id IN (SELECT id FROM shops WHERE 1=1 !!ShopsFilter)").ToString();
            // With a current shop and an online connection, only that shop's tills are listed;
            // otherwise every shop passing the shops filter.
            if (Admin.AdminShop != null && !Globals.Offline)
            {
                // The shop id is formatted straight into the SQL text rather than passed as a
                // parameter.
                sql = string.Format(@"SELECT id FROM tills WHERE shop_id = {0}", Admin.AdminShop.ID);
            }
            QUAVORIX.SharedData.DbData.DbDataTable tills = Globals.SelectTable(sql);
            // Ids are stored as strings because that is the form GetIdListSqlFilter takes.
            System.Collections.Specialized.StringCollection tillIdList = new System.Collections.Specialized.StringCollection();
            foreach (QUAVORIX.SharedData.DbData.DbDataRecord till in tills)
            {
                tillIdList.Add(till.ID.ToString());
            }
            // Restricts rows to the tills selected above; the resulting single filter is kept as
            // the first entry of the extended array below.
            this.grdActiveOperators.ExtraFilter = new string[] { QUAVORIX.DbHelper.SqlHelper.GetIdListSqlFilter("till_id", new System.Collections.Specialized.StringCollection[] { tillIdList }) };
            int additionalElement = 0;
            // When the till filter is present it keeps slot 0 and the two placeholders shift to
            // slots 1 and 2; otherwise they take slots 0 and 1.
            if (this.grdActiveOperators.ExtraFilter != null && this.grdActiveOperators.ExtraFilter.Length == 1)
            {
                // Saved because ExtraFilter is replaced by a fresh, larger array on the next
                // lines.
                string aux = this.grdActiveOperators.ExtraFilter[0];
                additionalElement = 1;
                this.grdActiveOperators.ExtraFilter = new string[3];
                this.grdActiveOperators.ExtraFilter[0] = aux;
            }
            else
            {
                this.grdActiveOperators.ExtraFilter = new string[2];
            }
            this.grdActiveOperators.ExtraFilter[additionalElement] = " !!VisibilityChildFilter ";
            this.grdActiveOperators.ExtraFilter[additionalElement + 1] = "!!PermissionProfilesLevelJoin";
        }
        /// <summary>
        /// Releases the designer container before the base form's own disposal.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        /// <summary>
        /// Binds the grid to AD_ACTIVE_OPERATORS with three columns, ordered by login_time. It
        /// makes the view read-only with no filtering, grouping or sorting, turns off all toolbar
        /// edit actions, and wires the Load, Closing, InitNewRow and timer handlers.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ActiveOperatorsForm));
            grdActiveOperators = new QUAVORIX.Admin.Components.DbGrid();
            vwActiveOperators = new DevExpress.XtraGrid.Views.Grid.GridView();
            tmActiveOperators = new System.Windows.Forms.Timer();
            ((System.ComponentModel.ISupportInitialize)pnlControls).BeginInit();
            pnlControls.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)grdActiveOperators).BeginInit();
            ((System.ComponentModel.ISupportInitialize)vwActiveOperators).BeginInit();
            SuspendLayout();
            // 
            // pnlControls
            // 
            pnlControls.Controls.Add(grdActiveOperators);
            pnlControls.Location = new System.Drawing.Point(0, 0);
            pnlControls.Size = new System.Drawing.Size(784, 483);
            // 
            // dbController
            // 
            dbController.DbPrimaryKeyFieldName = "";
            dbController.SearchColumnNames = new string[0];
            // 
            // grdActiveOperators
            // 
            grdActiveOperators.CanMerge = false;
            grdActiveOperators.ChildGrids = new QUAVORIX.Admin.Components.DbGrid[0];
            grdActiveOperators.DbColumns.AddRange(new QUAVORIX.Admin.Components.GridColumnData[] { new QUAVORIX.Admin.Components.GridColumnData("OPERATOR_ID", "Operator", new string[] { "SELECT operators.id, operators.code, operators.description", "FROM operators ", "!!VisibilityChildFilter", "ORDER BY operators.code" }, QUAVORIX.Admin.Components.DbSearchMode.Equal, null, "", new string[] { "Code", "Description" }, false, int.MaxValue, QUAVORIX.Admin.Components.ColumnModes.Normal, null, System.Drawing.Color.Red, QUAVORIX.Admin.Components.GridColumnFieldTypes.String, false, QUAVORIX.Admin.Components.DbSortMode.Default), new QUAVORIX.Admin.Components.GridColumnData("TILL_ID", "Till", new string[] { "SELECT tills.id, tills.code, tills.description", "FROM tills", "ORDER BY tills.code" }, QUAVORIX.Admin.Components.DbSearchMode.Equal, null, "", new string[] { "Code", "Description" }, false, int.MaxValue, QUAVORIX.Admin.Components.ColumnModes.Normal, null, System.Drawing.Color.Red, QUAVORIX.Admin.Components.GridColumnFieldTypes.String, false, QUAVORIX.Admin.Components.DbSortMode.Default), new QUAVORIX.Admin.Components.GridColumnData("LOGIN_TIME", "Login time", null, QUAVORIX.Admin.Components.DbSearchMode.Equal, null, "", null, false, int.MaxValue, QUAVORIX.Admin.Components.ColumnModes.Normal, null, System.Drawing.Color.Red, QUAVORIX.Admin.Components.GridColumnFieldTypes.String, false) });
            grdActiveOperators.DbController = dbController;
            grdActiveOperators.DbTableName = "AD_ACTIVE_OPERATORS";
            grdActiveOperators.Dock = System.Windows.Forms.DockStyle.Fill;
            grdActiveOperators.Location = new System.Drawing.Point(2, 2);
            grdActiveOperators.MainView = vwActiveOperators;
            grdActiveOperators.Name = "grdActiveOperators";
            grdActiveOperators.OrderBy = "login_time";
            grdActiveOperators.PrimaryKeyField = "";
            grdActiveOperators.Size = new System.Drawing.Size(780, 479);
            grdActiveOperators.TabIndex = 21;
            grdActiveOperators.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] { vwActiveOperators });
            // 
            // vwActiveOperators
            // 
            vwActiveOperators.GridControl = grdActiveOperators;
            vwActiveOperators.Name = "vwActiveOperators";
            vwActiveOperators.OptionsBehavior.Editable = false;
            vwActiveOperators.OptionsCustomization.AllowFilter = false;
            vwActiveOperators.OptionsCustomization.AllowGroup = false;
            vwActiveOperators.OptionsCustomization.AllowSort = false;
            vwActiveOperators.OptionsMenu.EnableColumnMenu = false;
            vwActiveOperators.OptionsMenu.EnableFooterMenu = false;
            vwActiveOperators.OptionsMenu.EnableGroupPanelMenu = false;
            vwActiveOperators.OptionsView.EnableAppearanceEvenRow = true;
            vwActiveOperators.OptionsView.EnableAppearanceOddRow = true;
            vwActiveOperators.OptionsView.ShowGroupPanel = false;
            vwActiveOperators.InitNewRow += new DevExpress.XtraGrid.Views.Grid.InitNewRowEventHandler(vwActiveOperators_InitNewRow);
            // 
            // tmActiveOperators
            // 
            tmActiveOperators.Enabled = true;
            tmActiveOperators.Interval = 5000;
            tmActiveOperators.Tick += new System.EventHandler(tmActiveOperators_Tick);
            // 
            // ActiveOperatorsForm
            // 
            AutoScaleBaseSize = new System.Drawing.Size(5, 14);
            ClientSize = new System.Drawing.Size(784, 483);
            EnableToolbarClean = false;
            EnableToolbarDelete = false;
            EnableToolbarInsert = false;
            EnableToolbarSearch = false;
            EnableToolbarUndo = false;
            EnableToolbarUpdate = false;
            Icon = (System.Drawing.Icon)resources.GetObject("$this.Icon");
            MenuText = "&Active Operators View";
            MinimumSize = new System.Drawing.Size(640, 517);
            Name = "ActiveOperatorsForm";
            RelativeItemTypeName = "";
            RibbonBigButton = true;
            RibbonPageGroupName = "Monitoring";
            RibbonPageName = "Tasks";
            Text = "Active Operators View";
            Closing += new System.ComponentModel.CancelEventHandler(ActiveOperatorsForm_Closing);
            Load += new System.EventHandler(ActiveOperatorsForm_Load);
            ((System.ComponentModel.ISupportInitialize)pnlControls).EndInit();
            pnlControls.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)grdActiveOperators).EndInit();
            ((System.ComponentModel.ISupportInitialize)vwActiveOperators).EndInit();
            ResumeLayout(false);
        }
    }
}
