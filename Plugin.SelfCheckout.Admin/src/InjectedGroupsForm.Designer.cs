using QUAVORIX.Admin.Components;
using DevExpress.XtraTab;

namespace Plugin.SelfCheckout.Admin
{
    /// <summary>
    /// Self-checkout tab of the groups form: the ordering group under which the self-checkout
    /// lists the group, as the articles and menus tabs have it.
    /// </summary>
    public class InjectedGroupsForm : FormBase
    {
        private System.ComponentModel.IContainer components = null;

        private XtraTabControl xtraTabControl1;
        private XtraTabPage xtpSCOGroups;
        private QUAVORIXLabelControl lblSCOOrderingGroup;
        private DbTextEdit edSCOOrderingGroup;

        public InjectedGroupsForm()
        {
            InitializeComponent();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Vom Komponenten-Designer generierter Code

        private void InitializeComponent()
        {
            this.xtraTabControl1 = new DevExpress.XtraTab.XtraTabControl();
            this.xtpSCOGroups = new DevExpress.XtraTab.XtraTabPage();
            this.lblSCOOrderingGroup = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.edSCOOrderingGroup = new QUAVORIX.Admin.Components.DbTextEdit();
            ((System.ComponentModel.ISupportInitialize)(this.pnlControls)).BeginInit();
            this.pnlControls.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.xtraTabControl1)).BeginInit();
            this.xtraTabControl1.SuspendLayout();
            this.xtpSCOGroups.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.edSCOOrderingGroup.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // xtraTabControl1
            // 
            this.pnlControls.Controls.Add(this.xtraTabControl1);
            this.xtraTabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.xtraTabControl1.Location = new System.Drawing.Point(2, 2);
            this.xtraTabControl1.Name = "xtraTabControl1";
            this.xtraTabControl1.SelectedTabPage = this.xtpSCOGroups;
            this.xtraTabControl1.Size = new System.Drawing.Size(773, 597);
            this.xtraTabControl1.TabIndex = 3;
            this.xtraTabControl1.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[] {
            this.xtpSCOGroups});
            this.xtpSCOGroups.Controls.Add(this.lblSCOOrderingGroup);
            this.xtpSCOGroups.Controls.Add(this.edSCOOrderingGroup);
            this.xtpSCOGroups.Name = "xtpSCOGroups";
            this.xtpSCOGroups.Size = new System.Drawing.Size(767, 569);
            this.xtpSCOGroups.Text = "Self-Checkout configuration";
            // 
            // lblSCOOrderingGroup
            // 
            this.lblSCOOrderingGroup.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblSCOOrderingGroup.Location = new System.Drawing.Point(10, 16);
            this.lblSCOOrderingGroup.Name = "lblSCOOrderingGroup";
            this.lblSCOOrderingGroup.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblSCOOrderingGroup.Size = new System.Drawing.Size(106, 20);
            this.lblSCOOrderingGroup.TabIndex = 7;
            this.lblSCOOrderingGroup.Text = "Ordering group";
            this.lblSCOOrderingGroup.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            // 
            // edSCOOrderingGroup
            // 
            this.edSCOOrderingGroup.DbController = this.dbController;
            this.edSCOOrderingGroup.DbFieldName = "SCO_ORDERING_GROUP";
            this.edSCOOrderingGroup.Location = new System.Drawing.Point(142, 17);
            this.edSCOOrderingGroup.Name = "edSCOOrderingGroup";
            this.edSCOOrderingGroup.Size = new System.Drawing.Size(106, 20);
            this.edSCOOrderingGroup.TabIndex = 8;
            // 
            // InjectedGroupsForm
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(974, 601);
            this.Name = "InjectedGroupsForm";
            this.Text = "InjectedGroupsForm";
            ((System.ComponentModel.ISupportInitialize)(this.pnlControls)).EndInit();
            this.pnlControls.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.xtraTabControl1)).EndInit();
            this.xtraTabControl1.ResumeLayout(false);
            this.xtpSCOGroups.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.edSCOOrderingGroup.Properties)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion
    }
}
