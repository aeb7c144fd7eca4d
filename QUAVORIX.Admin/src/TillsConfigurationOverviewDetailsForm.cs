/*
 * Shows a DataTable in a read-only grid inside a fixed-size dialog, grouped by the table's first
 * column with columns sized to the data. InitializeComponent builds the grid control and its view
 * and links them to each other. Callers then pass the table to SetupGrid.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using QUAVORIX.Admin.Components;
using QUAVORIX.Admin.Server;
using QUAVORIX.Core.CommonLogic;
using QUAVORIX.FrontEnd.SharedClasses;
using QUAVORIX.FrontEnd.UserInterface.Interfaces;
using QUAVORIX.SharedData;
using QUAVORIX.Utilities;
using QUAVORIX.Utilities.Win;

namespace QUAVORIX.Admin
{
    internal class TillsConfigurationOverviewDetailsForm : GenericAdminForm
    {
        private IContainer components;
        private GridControl grdConfiguration;
        private GridView vwConfiguration;

        internal TillsConfigurationOverviewDetailsForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Each call replaces the grid's data source and regroups by the new table's first column.
        /// </summary>
        internal void SetupGrid(DataTable dataTable)
        {
            grdConfiguration.DataSource = dataTable;
            // Grouping needs the table to have at least one column.
            vwConfiguration.Columns[0].GroupIndex = 0;
            // Best fit measures only the rows that are on screen, so groups are expanded first;
            // fitting while they are collapsed would size columns to the group rows alone.
            vwConfiguration.ExpandAllGroups();
            vwConfiguration.BestFitColumns();
            // Collapsing comes after the fit so the widths stay fitted to the data rows.
            vwConfiguration.CollapseAllGroups();
        }

        protected override void Dispose(bool disposing)
        {
            // InitializeComponent never assigns components, so it stays null and only the base
            // disposal runs.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(TillsConfigurationOverviewDetailsForm));
            grdConfiguration = new GridControl();
            vwConfiguration = new GridView();
            ((ISupportInitialize)grdConfiguration).BeginInit();
            ((ISupportInitialize)vwConfiguration).BeginInit();
            SuspendLayout();
            // 
            // grdConfiguration
            // 
            grdConfiguration.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            grdConfiguration.Location = new Point(3, 12);
            grdConfiguration.MainView = vwConfiguration;
            grdConfiguration.Name = "grdConfiguration";
            grdConfiguration.Size = new Size(795, 442);
            grdConfiguration.TabIndex = 7;
            grdConfiguration.ViewCollection.AddRange(new BaseView[] { vwConfiguration });
            // 
            // vwConfiguration
            // 
            vwConfiguration.GridControl = grdConfiguration;
            vwConfiguration.Name = "vwConfiguration";
            vwConfiguration.OptionsBehavior.Editable = false;
            vwConfiguration.OptionsView.ColumnAutoWidth = false;
            vwConfiguration.OptionsView.RowAutoHeight = true;
            // 
            // TillsConfigurationOverviewDetailsForm
            // 
            AutoScaleDimensions = new SizeF(6f, 13f);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(800, 466);
            Controls.Add(grdConfiguration);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            Icon = (Icon)resources.GetObject("$this.Icon");
            Name = "TillDetailsForm";
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = "Till Details";
            ((ISupportInitialize)grdConfiguration).EndInit();
            ((ISupportInitialize)vwConfiguration).EndInit();
            ResumeLayout(false);
        }
    }
}
