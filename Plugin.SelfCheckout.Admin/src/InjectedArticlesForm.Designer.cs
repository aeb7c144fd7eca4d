using QUAVORIX.Admin.Components;
using DevExpress.XtraTab;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraEditors;
using System.Drawing;

namespace Plugin.SelfCheckout.Admin
{
    public class InjectedArticlesForm : FormBase
    {
        /// <summary>
        /// Erforderliche Designervariable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;


        private XtraTabControl xtraTabControl1;
        private XtraTabPage xtpSCOArticles;
        private DbGrid grdArticleSCOVisible;
        private GridView vwArticleSCOVisible;
        private DbTextEdit edSCOOrderingGroup;
        private QUAVORIXLabelControl lblSCOOrderingGroup;
        private DbCheckEdit chkArticleDenied;
        private QUAVORIXLabelControl lblDescriptionArticlesSCO;
        private DbCheckEdit chkArticleIsPinned;

        public InjectedArticlesForm()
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
            this.xtpSCOArticles = new DevExpress.XtraTab.XtraTabPage();
            this.chkArticleIsPinned = new QUAVORIX.Admin.Components.DbCheckEdit();
            this.lblDescriptionArticlesSCO = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.chkArticleDenied = new QUAVORIX.Admin.Components.DbCheckEdit();
            this.lblSCOOrderingGroup = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.edSCOOrderingGroup = new QUAVORIX.Admin.Components.DbTextEdit();
            this.grdArticleSCOVisible = new QUAVORIX.Admin.Components.DbGrid();
            this.vwArticleSCOVisible = new DevExpress.XtraGrid.Views.Grid.GridView();
            ((System.ComponentModel.ISupportInitialize)(this.pnlControls)).BeginInit();
            this.pnlControls.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.xtraTabControl1)).BeginInit();
            this.xtraTabControl1.SuspendLayout();
            this.xtpSCOArticles.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chkArticleIsPinned.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkArticleDenied.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edSCOOrderingGroup.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grdArticleSCOVisible)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.vwArticleSCOVisible)).BeginInit();
            this.SuspendLayout();
            // 
            // pnlControls
            // 
            this.pnlControls.Controls.Add(this.xtraTabControl1);
  
            // 
            // xtraTabControl1
            // 
            this.xtraTabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.xtraTabControl1.Location = new System.Drawing.Point(2, 2);
            this.xtraTabControl1.Name = "xtraTabControl1";
            this.xtraTabControl1.SelectedTabPage = this.xtpSCOArticles;
            this.xtraTabControl1.Size = new System.Drawing.Size(768, 597);
            this.xtraTabControl1.TabIndex = 2;
            this.xtraTabControl1.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[] {
            this.xtpSCOArticles});
            // 
            // xtpSCOArticles
            // 
            this.xtpSCOArticles.Controls.Add(this.chkArticleIsPinned);
            this.xtpSCOArticles.Controls.Add(this.lblDescriptionArticlesSCO);
            this.xtpSCOArticles.Controls.Add(this.chkArticleDenied);
            this.xtpSCOArticles.Controls.Add(this.lblSCOOrderingGroup);
            this.xtpSCOArticles.Controls.Add(this.edSCOOrderingGroup);
            this.xtpSCOArticles.Controls.Add(this.grdArticleSCOVisible);
            this.xtpSCOArticles.Name = "xtpSCOArticles";
            this.xtpSCOArticles.Size = new System.Drawing.Size(766, 572);
            this.xtpSCOArticles.Text = "Self-Checkout configuration";
            // 
            // chkArticleIsPinned
            //
            this.chkArticleIsPinned.DbController = this.dbController;
            this.chkArticleIsPinned.DbFieldName = "SCO_IS_PINNED";
            this.chkArticleIsPinned.Location = new System.Drawing.Point(10, 26);
            this.chkArticleIsPinned.Name = "chkArticleIsPinned";
            this.chkArticleIsPinned.Properties.Caption = "Pin Article";
            this.chkArticleIsPinned.Size = new System.Drawing.Size(220, 20);
            this.chkArticleIsPinned.TabIndex = 6;
            //
            // lblDescriptionArticlesSCO
            //
            this.lblDescriptionArticlesSCO.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblDescriptionArticlesSCO.Location = new System.Drawing.Point(10, 151);
            this.lblDescriptionArticlesSCO.Name = "lblDescriptionArticlesSCO";
            this.lblDescriptionArticlesSCO.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblDescriptionArticlesSCO.Size = new System.Drawing.Size(752, 28);
            this.lblDescriptionArticlesSCO.TabIndex = 4;
            this.lblDescriptionArticlesSCO.Text = "Articles in SCO";
            this.lblDescriptionArticlesSCO.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            // 
            // chkArticleDenied
            //
            this.chkArticleDenied.DbController = this.dbController;
            this.chkArticleDenied.DbFieldName = "SCO_ARTICLE_DENIED";
            this.chkArticleDenied.Location = new System.Drawing.Point(10, 61);
            this.chkArticleDenied.Name = "chkArticleDenied";
            this.chkArticleDenied.Properties.Caption = "Article denied (not salable)";
            this.chkArticleDenied.Size = new System.Drawing.Size(218, 20);
            this.chkArticleDenied.TabIndex = 1;
            // 
            // lblSCOOrderingGroup
            // 
            this.lblSCOOrderingGroup.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblSCOOrderingGroup.Location = new System.Drawing.Point(10, 105);
            this.lblSCOOrderingGroup.Name = "lblSCOOrderingGroup";
            this.lblSCOOrderingGroup.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblSCOOrderingGroup.Size = new System.Drawing.Size(106, 20);
            this.lblSCOOrderingGroup.TabIndex = 2;
            this.lblSCOOrderingGroup.Text = "Ordering group";
            this.lblSCOOrderingGroup.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            //
            // edSCOOrderingGroup
            //
            this.edSCOOrderingGroup.DbController = this.dbController;
            this.edSCOOrderingGroup.DbFieldName = "SCO_ORDERING_GROUP";
            this.edSCOOrderingGroup.Location = new System.Drawing.Point(142, 106);
            this.edSCOOrderingGroup.Name = "edSCOOrderingGroup";
            this.edSCOOrderingGroup.Size = new System.Drawing.Size(106, 20);
            this.edSCOOrderingGroup.TabIndex = 3;
            // 
            // grdArticleSCOVisible
            // 
            this.grdArticleSCOVisible.CanMerge = true;
            this.grdArticleSCOVisible.ChildGrids = new QUAVORIX.Admin.Components.DbGrid[0];

            this.grdArticleSCOVisible.DbColumns.AddRange(new GridColumnData[] {
            new GridColumnData("SHOP_ID", "Shop", new string[] { "SELECT shops.id,CAST(shops.code AS VARCHAR(30))||' '||shops.description", "FROM shops", "!!ShopsFilter", "ORDER BY shops.code" }, DbSearchMode.None, null, "", null, false, int.MaxValue, ColumnModes.Normal, null, Color.Transparent, GridColumnFieldTypes.String, false, DbSortMode.Default),
            new GridColumnData("SCO_VISIBLE", "Sold via SelfCheckout", null, DbSearchMode.None, null, "", null, false, int.MaxValue, ColumnModes.Normal, null, Color.Red, GridColumnFieldTypes.String, false, DbSortMode.Default)});
            this.grdArticleSCOVisible.DbController = this.dbController;
            this.grdArticleSCOVisible.DbTableName = "ARTICLE_SCO_SHOPS";
            this.grdArticleSCOVisible.EmbeddedNavigator.Buttons.Append.Visible = false;
            this.grdArticleSCOVisible.EmbeddedNavigator.Buttons.CancelEdit.Visible = false;
            this.grdArticleSCOVisible.EmbeddedNavigator.Buttons.Edit.Visible = false;
            this.grdArticleSCOVisible.EmbeddedNavigator.Buttons.EndEdit.Visible = false;
            this.grdArticleSCOVisible.EmbeddedNavigator.Buttons.Next.Visible = false;
            this.grdArticleSCOVisible.EmbeddedNavigator.Buttons.Prev.Visible = false;
            this.grdArticleSCOVisible.EmbeddedNavigator.Buttons.Remove.Visible = false;
            this.grdArticleSCOVisible.EmbeddedNavigator.CustomButtons.AddRange(new DevExpress.XtraEditors.NavigatorCustomButton[] {
            new NavigatorCustomButton(-1, 12, true, true, "Export grid data", "export")});
            this.grdArticleSCOVisible.ExtraFilter = new string[] { "!!ShopsFilter" };
            this.grdArticleSCOVisible.ForeignKeyField = "ARTICLE_ID";
            this.grdArticleSCOVisible.Location = new System.Drawing.Point(10, 185);
            this.grdArticleSCOVisible.MainView = this.vwArticleSCOVisible;
            this.grdArticleSCOVisible.Name = "grdArticleSCOVisible";
            this.grdArticleSCOVisible.OrderBy = "shops.code";
            this.grdArticleSCOVisible.Size = new System.Drawing.Size(737, 344);
            this.grdArticleSCOVisible.TabIndex = 5;
            this.grdArticleSCOVisible.UseEmbeddedNavigator = true;
            this.grdArticleSCOVisible.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.vwArticleSCOVisible});
            // 
            // vwArticleSCOVisible
            // 
            this.vwArticleSCOVisible.GridControl = this.grdArticleSCOVisible;
            this.vwArticleSCOVisible.Name = "vwArticleSCOVisible";
            this.vwArticleSCOVisible.OptionsCustomization.AllowFilter = false;
            this.vwArticleSCOVisible.OptionsCustomization.AllowGroup = false;
            this.vwArticleSCOVisible.OptionsMenu.EnableColumnMenu = false;
            this.vwArticleSCOVisible.OptionsMenu.EnableFooterMenu = false;
            this.vwArticleSCOVisible.OptionsMenu.EnableGroupPanelMenu = false;
            this.vwArticleSCOVisible.OptionsView.EnableAppearanceEvenRow = true;
            this.vwArticleSCOVisible.OptionsView.EnableAppearanceOddRow = true;
            this.vwArticleSCOVisible.OptionsView.NewItemRowPosition = DevExpress.XtraGrid.Views.Grid.NewItemRowPosition.Bottom;
            this.vwArticleSCOVisible.OptionsView.ShowGroupPanel = false;
            // 
            // InjectedArticlesForm
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(974, 601);
            this.Name = "InjectedArticlesForm";
            this.Text = "InjectedArticlesForm";
            ((System.ComponentModel.ISupportInitialize)(this.pnlControls)).EndInit();
            this.pnlControls.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.xtraTabControl1)).EndInit();
            this.xtraTabControl1.ResumeLayout(false);
            this.xtpSCOArticles.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.chkArticleIsPinned.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkArticleDenied.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edSCOOrderingGroup.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grdArticleSCOVisible)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.vwArticleSCOVisible)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion
    }
}
