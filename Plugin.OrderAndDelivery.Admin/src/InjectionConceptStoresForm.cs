/*
 * Builds an admin form whose "Order and Delivery" tab holds a database grid that assigns a price
 * level to each order type. InitializeComponent creates every control and docks the tab control
 * into the inherited pnlControls panel. The grid is wired to the inherited dbController, so the
 * base class must have set it before InitializeComponent runs.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using DevExpress.XtraEditors;
using DevExpress.Data;
using DevExpress.Utils;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using System.Data.Common;

using QUAVORIX.Admin.Components;
using DevExpress.XtraTab;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Columns;

namespace Plugin.OrderAndDelivery.Admin
{
    public class InjectionConceptStoresForm : QUAVORIX.Admin.Components.FormBase
    {
        #region Members

        private System.ComponentModel.IContainer components;

        private XtraTabControl xtraTabControl1;
        private XtraTabPage tabMainDefinitions;
        private XtraTabPage tabOrderAndDelivery;
        private GroupControl grpPricelevelsPerOrderType;
        /// <summary>
        /// Bound to table OND_CSTORE_PRCLVL_OT and filtered by CONCEPT_STORE_ID; ORDER_TYPE stores
        /// combo codes 0–3, while PRICELEVEL_ID is picked from a pricelevels query.
        /// </summary>
        protected DbGrid grdPlevelsPerOrderTypes;
        protected DevExpress.XtraGrid.Views.Grid.GridView vwPlevelsPerOrderTypes;
        #endregion

        #region Constructor

        public InjectionConceptStoresForm()
        {
            InitializeComponent();
        }

        #endregion

        #region Overrides

        protected override void Dispose(bool disposing)
        {
            // Managed components are released only on explicit disposal, and only if a container
            // was ever created.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.xtraTabControl1 = new DevExpress.XtraTab.XtraTabControl();
            this.tabMainDefinitions = new DevExpress.XtraTab.XtraTabPage();
            this.tabOrderAndDelivery = new DevExpress.XtraTab.XtraTabPage();
            this.grpPricelevelsPerOrderType = new DevExpress.XtraEditors.GroupControl();
            this.grdPlevelsPerOrderTypes = new QUAVORIX.Admin.Components.DbGrid();
            this.vwPlevelsPerOrderTypes = new DevExpress.XtraGrid.Views.Grid.GridView();
            ((System.ComponentModel.ISupportInitialize)(this.pnlControls)).BeginInit();
            this.pnlControls.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.xtraTabControl1)).BeginInit();
            this.xtraTabControl1.SuspendLayout();
            this.tabOrderAndDelivery.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grpPricelevelsPerOrderType)).BeginInit();
            this.grpPricelevelsPerOrderType.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grdPlevelsPerOrderTypes)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.vwPlevelsPerOrderTypes)).BeginInit();
            this.SuspendLayout();
            // 
            // pnlControls
            // 
            this.pnlControls.Controls.Add(this.xtraTabControl1);
            this.pnlControls.Size = new System.Drawing.Size(840, 691);
            // 
            // xtraTabControl1
            // 
            this.xtraTabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.xtraTabControl1.Location = new System.Drawing.Point(2, 2);
            this.xtraTabControl1.Name = "xtraTabControl1";
            this.xtraTabControl1.SelectedTabPage = this.tabMainDefinitions;
            this.xtraTabControl1.Size = new System.Drawing.Size(836, 687);
            this.xtraTabControl1.TabIndex = 0;
            this.xtraTabControl1.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[] {
            this.tabMainDefinitions,            this.tabOrderAndDelivery            });
            // 
            // tabMainDefinitions
            // 
            this.tabMainDefinitions.Name = "tabMainDefinitions";
            this.tabMainDefinitions.Size = new System.Drawing.Size(834, 657);
            this.tabMainDefinitions.Text = "Main Definitions";
            // 
            // tabOrderAndDelivery
            // 
            this.tabOrderAndDelivery.Controls.Add(this.grpPricelevelsPerOrderType);
            this.tabOrderAndDelivery.Name = "tabOrderAndDelivery";
            this.tabOrderAndDelivery.Size = new System.Drawing.Size(834, 657);
            this.tabOrderAndDelivery.Text = "Order and Delivery";
            // 
            // grpPricelevelsPerOrderType
            // 
            this.grpPricelevelsPerOrderType.Controls.Add(this.grdPlevelsPerOrderTypes);
            this.grpPricelevelsPerOrderType.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grpPricelevelsPerOrderType.Location = new System.Drawing.Point(0, 0);
            this.grpPricelevelsPerOrderType.Name = "grpPricelevelsPerOrderType";
            this.grpPricelevelsPerOrderType.Size = new System.Drawing.Size(834, 657);
            this.grpPricelevelsPerOrderType.TabIndex = 14;
            this.grpPricelevelsPerOrderType.Text = "Picelevels per Order Types";
            // 
            // grdPlevelsPerOrderTypes
            // 
            this.grdPlevelsPerOrderTypes.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.grdPlevelsPerOrderTypes.CanMerge = false;
            this.grdPlevelsPerOrderTypes.ChildGrids = new QUAVORIX.Admin.Components.DbGrid[0];
            this.grdPlevelsPerOrderTypes.DbColumns.AddRange(new QUAVORIX.Admin.Components.GridColumnData[] {
            new QUAVORIX.Admin.Components.GridColumnData("ORDER_TYPE", "Order Type", null, QUAVORIX.Admin.Components.DbSearchMode.Equal, new QUAVORIX.Admin.Components.ComboItem[] {
                        new QUAVORIX.Admin.Components.ComboItem(0, "None"),
                        new QUAVORIX.Admin.Components.ComboItem(1, "Dine in"),
                        new QUAVORIX.Admin.Components.ComboItem(2, "Take Away"),
                        new QUAVORIX.Admin.Components.ComboItem(3, "Delivery")}, "", null, false, 2147483647, QUAVORIX.Admin.Components.ColumnModes.Normal, null, System.Drawing.Color.Red, QUAVORIX.Admin.Components.GridColumnFieldTypes.String, false, QUAVORIX.Admin.Components.DbSortMode.Default),

            new QUAVORIX.Admin.Components.GridColumnData("PRICELEVEL_ID", "Pricelevel", new string[] {
                "SELECT pricelevels.id, pricelevels.code, pricelevels.description",
                "FROM pricelevels",
                "WHERE 1=1 !!VisibilityChildFilter",
                "ORDER BY pricelevels.code"}, QUAVORIX.Admin.Components.DbSearchMode.Equal, null, "", null, false, 2147483647, QUAVORIX.Admin.Components.ColumnModes.Normal, null, System.Drawing.Color.Red, QUAVORIX.Admin.Components.GridColumnFieldTypes.String, false, QUAVORIX.Admin.Components.DbSortMode.Default)});

            this.grdPlevelsPerOrderTypes.DbController = dbController;
            this.grdPlevelsPerOrderTypes.DbTableName = "OND_CSTORE_PRCLVL_OT";
            // 
            // grdPlevelsPerOrderTypes.EmbeddedNavigator
            // 
            this.grdPlevelsPerOrderTypes.EmbeddedNavigator.Buttons.Append.Visible = false;
            this.grdPlevelsPerOrderTypes.EmbeddedNavigator.Buttons.CancelEdit.Visible = false;
            this.grdPlevelsPerOrderTypes.EmbeddedNavigator.Buttons.Edit.Visible = false;
            this.grdPlevelsPerOrderTypes.EmbeddedNavigator.Buttons.EndEdit.Visible = false;
            this.grdPlevelsPerOrderTypes.EmbeddedNavigator.Buttons.Next.Visible = false;
            this.grdPlevelsPerOrderTypes.EmbeddedNavigator.Buttons.Prev.Visible = false;
            this.grdPlevelsPerOrderTypes.EmbeddedNavigator.Buttons.Remove.Visible = false;
            this.grdPlevelsPerOrderTypes.EmbeddedNavigator.CustomButtons.AddRange(new DevExpress.XtraEditors.NavigatorCustomButton[] {
            new DevExpress.XtraEditors.NavigatorCustomButton(-1, 12, true, true, "Export grid data", "export")});
            this.grdPlevelsPerOrderTypes.ForeignKeyField = "CONCEPT_STORE_ID";
            this.grdPlevelsPerOrderTypes.Location = new System.Drawing.Point(5, 23);
            this.grdPlevelsPerOrderTypes.MainView = this.vwPlevelsPerOrderTypes;
            this.grdPlevelsPerOrderTypes.Name = "grdPlevelsPerOrderTypes";
            this.grdPlevelsPerOrderTypes.Size = new System.Drawing.Size(824, 629);
            this.grdPlevelsPerOrderTypes.TabIndex = 0;
            this.grdPlevelsPerOrderTypes.UseEmbeddedNavigator = true;
            this.grdPlevelsPerOrderTypes.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.vwPlevelsPerOrderTypes});
            // 
            // vwPlevelsPerOrderTypes
            // 
            this.vwPlevelsPerOrderTypes.GridControl = this.grdPlevelsPerOrderTypes;
            this.vwPlevelsPerOrderTypes.Name = "vwPlevelsPerOrderTypes";
            this.vwPlevelsPerOrderTypes.OptionsCustomization.AllowSort = false;
            this.vwPlevelsPerOrderTypes.OptionsView.EnableAppearanceEvenRow = true;
            this.vwPlevelsPerOrderTypes.OptionsView.EnableAppearanceOddRow = true;
            this.vwPlevelsPerOrderTypes.OptionsView.NewItemRowPosition = DevExpress.XtraGrid.Views.Grid.NewItemRowPosition.Bottom;
            this.vwPlevelsPerOrderTypes.OptionsView.ShowGroupPanel = false;
            // 
            // InjectionConceptStoresForm
            // 
            this.AutoResize = false;
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 17F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1102, 691);
            this.Name = "InjectionConceptStoresForm";
            this.Text = "InjectionConceptStoresForm";
            ((System.ComponentModel.ISupportInitialize)(this.pnlControls)).EndInit();
            this.pnlControls.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.xtraTabControl1)).EndInit();
            this.xtraTabControl1.ResumeLayout(false);
            this.tabOrderAndDelivery.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.grpPricelevelsPerOrderType)).EndInit();
            this.grpPricelevelsPerOrderType.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.grdPlevelsPerOrderTypes)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.vwPlevelsPerOrderTypes)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
