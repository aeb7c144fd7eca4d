using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using System.ComponentModel;
using System.Windows.Forms;
using QUAVORIX.Admin.Components;

namespace Plugin.Calrafen.TransactionExtension.Admin.Forms
{
    public class InjectingTillForm : FormBase
    {
        private System.ComponentModel.IContainer components = null;

        private DevExpress.XtraTab.XtraTabControl xtraTabControl;
        private DevExpress.XtraTab.XtraTabPage TillsExtensions;
        private DbComboBox cbBusinessChannel;
        private System.Windows.Forms.Label labelBusinessChannel;

        public InjectingTillForm() => InitializeComponent();
        public InjectingTillForm(DbController dbController)
        {
            this.dbController = dbController;
            InitializeComponent();
        }

        public bool dbController_BeforeInsert()
        {
            if (MandatoryFieldIsNotFilled())
            {
                MessageBox.Show("CALRAFEN - field is mandatory",
                    "Warning",
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Exclamation);
                return false;
            }
            return true;
        }
        public bool dbController_BeforeUpdate()
        {
            if (MandatoryFieldIsNotFilled())
            {
                MessageBox.Show("CALRAFEN - field is mandatory",
                    "Warning",
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Exclamation);
                return false;
            }
            return true;
        }

        public bool MandatoryFieldIsNotFilled()
        {
            return string.IsNullOrEmpty(cbBusinessChannel.Text);
        }
                
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
                components.Dispose();
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.xtraTabControl = new DevExpress.XtraTab.XtraTabControl();
            this.TillsExtensions = new DevExpress.XtraTab.XtraTabPage();
            this.cbBusinessChannel = new QUAVORIX.Admin.Components.DbComboBox();
            this.labelBusinessChannel = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.pnlControls)).BeginInit();
            this.pnlControls.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.xtraTabControl)).BeginInit();
            this.xtraTabControl.SuspendLayout();
            this.TillsExtensions.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cbBusinessChannel.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // pnlControls
            // 
            this.pnlControls.Controls.Add(this.xtraTabControl);
            this.pnlControls.Size = new System.Drawing.Size(682, 561);
            // 
            // dbController
            // 
            this.dbController.DbTableName = "TILLS";
            this.dbController.BeforeInsert += new QUAVORIX.Admin.Components.CheckUserInputEvent(this.dbController_BeforeInsert);
            this.dbController.BeforeUpdate += new QUAVORIX.Admin.Components.CheckUserInputEvent(this.dbController_BeforeUpdate);
            // 
            // xtraTabControl
            // 
            this.xtraTabControl.Location = new System.Drawing.Point(-1, 0);
            this.xtraTabControl.Name = "xtraTabControl";
            this.xtraTabControl.SelectedTabPage = this.TillsExtensions;
            this.xtraTabControl.Size = new System.Drawing.Size(685, 561);
            this.xtraTabControl.TabIndex = 1;
            this.xtraTabControl.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[] {
            this.TillsExtensions});
            // 
            // TillsExtensions
            // 
            this.TillsExtensions.Controls.Add(this.cbBusinessChannel);
            this.TillsExtensions.Controls.Add(this.labelBusinessChannel);
            this.TillsExtensions.Name = "TillsExtensions";
            this.TillsExtensions.Size = new System.Drawing.Size(683, 536);
            this.TillsExtensions.Text = "CALRAFEN";
            // 
            // cbBusinessChannel
            // 
            this.cbBusinessChannel.ComboFillSql = null;
            this.cbBusinessChannel.DbController = dbController;
            this.cbBusinessChannel.DbFieldName = "BUSINESS_CHANNEL";
            this.cbBusinessChannel.Location = new System.Drawing.Point(179, 54);
            this.cbBusinessChannel.Name = "cbBusinessChannel";
            this.cbBusinessChannel.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cbBusinessChannel.Properties.Items.AddRange(new DevExpress.XtraEditors.Controls.ImageComboBoxItem[] {
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("In Store", 1, -1),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("Take Away", 2, -1),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("Delivery", 3, -1)});
            this.cbBusinessChannel.Properties.PopupSizeable = true;
            this.cbBusinessChannel.Size = new System.Drawing.Size(242, 20);
            this.cbBusinessChannel.TabIndex = 92;
            // 
            // labelBusinessChannel
            // 
            this.labelBusinessChannel.AutoSize = true;
            this.labelBusinessChannel.Location = new System.Drawing.Point(29, 55);
            this.labelBusinessChannel.Name = "labelBusinessChannel";
            this.labelBusinessChannel.Size = new System.Drawing.Size(90, 13);
            this.labelBusinessChannel.TabIndex = 67;
            this.labelBusinessChannel.Text = "Business Channel";
            // 
            // InjectingTillForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(884, 561);
            this.Name = "ExtTillForm";
            this.Text = "TillForm";
            this.Controls.SetChildIndex(this.pnlControls, 0);
            ((System.ComponentModel.ISupportInitialize)(this.pnlControls)).EndInit();
            this.pnlControls.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.xtraTabControl)).EndInit();
            this.xtraTabControl.ResumeLayout(false);
            this.TillsExtensions.ResumeLayout(false);
            this.TillsExtensions.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cbBusinessChannel.Properties)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
