using QUAVORIX.Admin.Components;
using DevExpress.XtraTab;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraEditors;
using System.Drawing;

namespace Plugin.SelfCheckout.Admin
{
    public class InjectedMenusForm : FormBase
    {
        /// <summary>
        /// Erforderliche Designervariable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private XtraTabControl xtraTabControl1;
        private XtraTabPage xtpSCOMenus;
        private DbGrid grdMenuSCOVisible;
        private GridView vwMenuSCOVisible;
        private QUAVORIXLabelControl lblSCOOrderingGroup;
        private DbTextEdit edSCOOrderingGroup;


        public InjectedMenusForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Verwendete Ressourcen bereinigen.
        /// </summary>
        /// <param name="disposing">True, wenn verwaltete Ressourcen gelöscht werden sollen; andernfalls False.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Vom Komponenten-Designer generierter Code

        /// <summary>
        /// Erforderliche Methode für die Designerunterstützung.
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent()
        {
            this.xtraTabControl1 = new DevExpress.XtraTab.XtraTabControl();
            this.xtpSCOMenus = new DevExpress.XtraTab.XtraTabPage();
            this.grdMenuSCOVisible = new QUAVORIX.Admin.Components.DbGrid();
            this.vwMenuSCOVisible = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.lblSCOOrderingGroup = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.edSCOOrderingGroup = new QUAVORIX.Admin.Components.DbTextEdit();
            ((System.ComponentModel.ISupportInitialize)(this.pnlControls)).BeginInit();
            this.pnlControls.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.xtraTabControl1)).BeginInit();
            this.xtraTabControl1.SuspendLayout();
            this.xtpSCOMenus.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grdMenuSCOVisible)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.vwMenuSCOVisible)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edSCOOrderingGroup.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // xtraTabControl1
            // 
            this.pnlControls.Controls.Add(this.xtraTabControl1);

            this.xtraTabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.xtraTabControl1.Location = new System.Drawing.Point(2, 2);
            this.xtraTabControl1.Name = "xtraTabControl1";
            this.xtraTabControl1.SelectedTabPage = this.xtpSCOMenus;
            this.xtraTabControl1.Size = new System.Drawing.Size(773, 597);
            this.xtraTabControl1.TabIndex = 3;
            this.xtraTabControl1.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[] {
            this.xtpSCOMenus});

            this.xtpSCOMenus.Controls.Add(this.lblSCOOrderingGroup);
            this.xtpSCOMenus.Controls.Add(this.edSCOOrderingGroup);
            this.xtpSCOMenus.Controls.Add(this.grdMenuSCOVisible);
            this.xtpSCOMenus.Name = "xtpSCOMenus";
            this.xtpSCOMenus.Size = new System.Drawing.Size(767, 569);
            this.xtpSCOMenus.Text = "Self-Checkout configuration";
            // 
            // grdMenuSCOVisible
            // 
            this.grdMenuSCOVisible.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.grdMenuSCOVisible.CanMerge = true;
            this.grdMenuSCOVisible.ChildGrids = new QUAVORIX.Admin.Components.DbGrid[0];

            this.grdMenuSCOVisible.DbColumns.AddRange(new GridColumnData[] {
            new GridColumnData("SHOP_ID", "Shop", new string[] { "SELECT shops.id,CAST(shops.code AS VARCHAR(30))||' '||shops.description", "FROM shops", "!!ShopsFilter", "ORDER BY shops.code" }, DbSearchMode.None, null, "", null, false, int.MaxValue, ColumnModes.Normal, null, Color.Transparent, GridColumnFieldTypes.String, false, DbSortMode.Default),
            new GridColumnData("SCO_VISIBLE", "Sold via SelfCheckout", null, DbSearchMode.None, null, "", null, false, int.MaxValue, ColumnModes.Normal, null, Color.Red, GridColumnFieldTypes.String, false, DbSortMode.Default)});
            this.grdMenuSCOVisible.DbController = this.dbController;
            this.grdMenuSCOVisible.DbTableName = "MENU_SCO_SHOPS";
            this.grdMenuSCOVisible.EmbeddedNavigator.Buttons.Append.Visible = false;
            this.grdMenuSCOVisible.EmbeddedNavigator.Buttons.CancelEdit.Visible = false;
            this.grdMenuSCOVisible.EmbeddedNavigator.Buttons.Edit.Visible = false;
            this.grdMenuSCOVisible.EmbeddedNavigator.Buttons.EndEdit.Visible = false;
            this.grdMenuSCOVisible.EmbeddedNavigator.Buttons.Next.Visible = false;
            this.grdMenuSCOVisible.EmbeddedNavigator.Buttons.Prev.Visible = false;
            this.grdMenuSCOVisible.EmbeddedNavigator.Buttons.Remove.Visible = false;
            this.grdMenuSCOVisible.EmbeddedNavigator.CustomButtons.AddRange(new DevExpress.XtraEditors.NavigatorCustomButton[] {
            new NavigatorCustomButton(-1, 12, true, true, "Export grid data", "export")});
            this.grdMenuSCOVisible.ForeignKeyField = "MENU_ID";
            this.grdMenuSCOVisible.Location = new System.Drawing.Point(10, 43);
            this.grdMenuSCOVisible.MainView = this.vwMenuSCOVisible;
            this.grdMenuSCOVisible.Name = "grdMenuSCOVisible";
            this.grdMenuSCOVisible.OrderBy = "shops.code";
            this.grdMenuSCOVisible.Size = new System.Drawing.Size(752, 521);
            this.grdMenuSCOVisible.TabIndex = 6;
            this.grdMenuSCOVisible.UseEmbeddedNavigator = true;
            this.grdMenuSCOVisible.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.vwMenuSCOVisible});
            // 
            // vwMenuSCOVisible
            // 
            this.vwMenuSCOVisible.GridControl = this.grdMenuSCOVisible;
            this.vwMenuSCOVisible.Name = "vwMenuSCOVisible";
            this.vwMenuSCOVisible.OptionsCustomization.AllowFilter = false;
            this.vwMenuSCOVisible.OptionsCustomization.AllowGroup = false;
            this.vwMenuSCOVisible.OptionsMenu.EnableColumnMenu = false;
            this.vwMenuSCOVisible.OptionsMenu.EnableFooterMenu = false;
            this.vwMenuSCOVisible.OptionsMenu.EnableGroupPanelMenu = false;
            this.vwMenuSCOVisible.OptionsView.EnableAppearanceEvenRow = true;
            this.vwMenuSCOVisible.OptionsView.EnableAppearanceOddRow = true;
            this.vwMenuSCOVisible.OptionsView.NewItemRowPosition = DevExpress.XtraGrid.Views.Grid.NewItemRowPosition.Bottom;
            this.vwMenuSCOVisible.OptionsView.ShowGroupPanel = false;

            this.lblSCOOrderingGroup.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblSCOOrderingGroup.Location = new System.Drawing.Point(10, 16);
            this.lblSCOOrderingGroup.Name = "lblSCOOrderingGroup";
            this.lblSCOOrderingGroup.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblSCOOrderingGroup.Size = new System.Drawing.Size(106, 20);
            this.lblSCOOrderingGroup.TabIndex = 7;
            this.lblSCOOrderingGroup.Text = "Ordering group";
            this.lblSCOOrderingGroup.TextAlign = System.Drawing.ContentAlignment.TopLeft;

            this.edSCOOrderingGroup.DbController = this.dbController;
            this.edSCOOrderingGroup.DbFieldName = "SCO_ORDERING_GROUP";
            this.edSCOOrderingGroup.Location = new System.Drawing.Point(142, 17);
            this.edSCOOrderingGroup.Name = "edSCOOrderingGroup";
            this.edSCOOrderingGroup.Size = new System.Drawing.Size(106, 20);
            this.edSCOOrderingGroup.TabIndex = 8;

            // 
            // InjectedMenusForm
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(974, 601);
            this.Name = "InjectedMenusForm";
            this.Text = "InjectedMenusForm";
            ((System.ComponentModel.ISupportInitialize)(this.pnlControls)).EndInit();
            this.pnlControls.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.xtraTabControl1)).EndInit();
            this.xtraTabControl1.ResumeLayout(false);
            this.xtpSCOMenus.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.grdMenuSCOVisible)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.vwMenuSCOVisible)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edSCOOrderingGroup.Properties)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion
    }
}
