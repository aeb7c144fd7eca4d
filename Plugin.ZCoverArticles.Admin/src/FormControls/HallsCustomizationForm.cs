/*
 * Builds a one-page tab panel whose group box hosts a CoverChargeControl. The plugin injects this
 * page into a halls form and routes that form's loaded records to it, so the cover-charge controls
 * are filled per record.
 */
using QUAVORIX.Admin.Components;
using QUAVORIX.SharedData.DbData;
using System.Windows.Forms;

namespace Plugin.ZCoverArticles.Admin.FormControls
{
    public class HallsCustomizationForm : FormBase
    {
        private CoverChargeControl _coverChargeControl;
        private System.ComponentModel.IContainer components = null;
        private DevExpress.XtraTab.XtraTabControl tabControl;
        private DevExpress.XtraTab.XtraTabPage tabZCoverArticles;
        private System.Windows.Forms.GroupBox gbControlsContainer;

        public HallsCustomizationForm()
        {
            InitializeComponent();
            // InitializeComponent must run first because it creates the group box that
            // CoverChargeControl is given; dbController comes from FormBase.
            _coverChargeControl = new CoverChargeControl(gbControlsContainer, dbController);
        }

        /// <summary>
        /// Subscribed by the plugin to the host form's LoadExtraRecordData event; each loaded
        /// record is handed to the cover-charge controls to initialize them.
        /// </summary>
        public void dbController_LoadExtraRecordData(DbDataRecord record)
        {
            _coverChargeControl.InitializeControls(record);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.tabControl = new DevExpress.XtraTab.XtraTabControl();
            this.tabZCoverArticles = new DevExpress.XtraTab.XtraTabPage();
            this.gbControlsContainer = new System.Windows.Forms.GroupBox();
            ((System.ComponentModel.ISupportInitialize)(this.pnlControls)).BeginInit();
            this.pnlControls.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.tabControl)).BeginInit();
            this.tabControl.SuspendLayout();
            this.tabZCoverArticles.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnlControls
            // 
            this.pnlControls.Controls.Add(this.tabControl);
            this.pnlControls.Size = new System.Drawing.Size(678, 553);
            // 
            // tabControl
            // 
            this.tabControl.Location = new System.Drawing.Point(6, 12);
            this.tabControl.Name = "tabControl";
            this.tabControl.SelectedTabPage = this.tabZCoverArticles;
            this.tabControl.Size = new System.Drawing.Size(660, 529);
            this.tabControl.TabIndex = 0;
            this.tabControl.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[] {
            this.tabZCoverArticles});
            // 
            // tabZCoverArticles
            // 
            this.tabZCoverArticles.Controls.Add(this.gbControlsContainer);
            this.tabZCoverArticles.Name = "tabZCoverArticles";
            this.tabZCoverArticles.Size = new System.Drawing.Size(658, 499);
            this.tabZCoverArticles.Text = "ZCoverArticles";
            // 
            // gbControlsContainer
            // 
            this.gbControlsContainer.Location = new System.Drawing.Point(3, 3);
            this.gbControlsContainer.Name = "gbControlsContainer";
            this.gbControlsContainer.Size = new System.Drawing.Size(551, 104);
            this.gbControlsContainer.TabIndex = 0;
            this.gbControlsContainer.TabStop = false;
            // 
            // HallsCustomizationForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 17F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(882, 553);
            this.Name = "HallsCustomizationForm";
            this.Text = "HallsCustomizationForm";
            this.Controls.SetChildIndex(this.pnlControls, 0);
            ((System.ComponentModel.ISupportInitialize)(this.pnlControls)).EndInit();
            this.pnlControls.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.tabControl)).EndInit();
            this.tabControl.ResumeLayout(false);
            this.tabZCoverArticles.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
