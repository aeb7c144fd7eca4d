using System.ComponentModel;
using QUAVORIX.Admin.Components;

namespace Plugin.ZWebServiceSettingsProfiles.Admin.Forms
{
    partial class FieldHandlerBase
    {

        /// <summary> 
        /// Variabile di progettazione necessaria.
        /// </summary>
        private IContainer components = null;


        /// <summary> 
        /// Pulire le risorse in uso.
        /// </summary>
        /// <param name="disposing">ha valore true se le risorse gestite devono essere eliminate, false in caso contrario.</param>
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
            this.tabZwsFieldHandler = new DevExpress.XtraTab.XtraTabPage();
            this.cmbWsProfile2 = new QUAVORIX.Admin.Components.DbSearchComboBox();
            this.lblWsProfile = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            ((System.ComponentModel.ISupportInitialize)(this.pnlControls)).BeginInit();
            this.pnlControls.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.tabControl)).BeginInit();
            this.tabControl.SuspendLayout();
            this.tabZwsFieldHandler.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cmbWsProfile2.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // pnlControls
            // 
            this.pnlControls.Controls.Add(this.tabControl);
            this.pnlControls.Margin = new System.Windows.Forms.Padding(0, 1, 0, 1);
            this.pnlControls.Size = new System.Drawing.Size(670, 553);
            // 
            // tabControl
            // 
            this.tabControl.Location = new System.Drawing.Point(7, 6);
            this.tabControl.Margin = new System.Windows.Forms.Padding(4);
            this.tabControl.Name = "tabControl";
            this.tabControl.SelectedTabPage = this.tabZwsFieldHandler;
            this.tabControl.Size = new System.Drawing.Size(650, 534);
            this.tabControl.TabIndex = 6;
            this.tabControl.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[] {
            this.tabZwsFieldHandler});
            // 
            // tabZwsFieldHandler
            // 
            this.tabZwsFieldHandler.Controls.Add(this.cmbWsProfile2);
            this.tabZwsFieldHandler.Controls.Add(this.lblWsProfile);
            this.tabZwsFieldHandler.Margin = new System.Windows.Forms.Padding(4);
            this.tabZwsFieldHandler.Name = "tabZwsFieldHandler";
            this.tabZwsFieldHandler.Size = new System.Drawing.Size(648, 504);
            this.tabZwsFieldHandler.Text = "Ws profile settings";
            // 
            // cmbWsProfile2
            // 
            this.cmbWsProfile2.ComboFillSql = new string[] {
        "SELECT  id, code, description",
        "FROM zws_settings_profiles ",
        "ORDER BY code, description"};
            this.cmbWsProfile2.DbController = this.dbController;
            this.cmbWsProfile2.DbFieldName = "";
            this.cmbWsProfile2.EditWidth = 80;
            this.cmbWsProfile2.Location = new System.Drawing.Point(98, 32);
            this.cmbWsProfile2.Name = "cmbWsProfile2";
            this.cmbWsProfile2.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cmbWsProfile2.SearchColumnNames = new string[] {
        "Code",
        "Description"};
            this.cmbWsProfile2.SearchMode = QUAVORIX.Admin.Components.DbSearchMode.Like;
            this.cmbWsProfile2.Size = new System.Drawing.Size(336, 22);
            this.cmbWsProfile2.TabIndex = 18;
            this.cmbWsProfile2.ToOpenFormName = null;
            // 
            // lblWsProfile
            // 
            this.lblWsProfile.Appearance.Options.UseTextOptions = true;
            this.lblWsProfile.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblWsProfile.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Top;
            this.lblWsProfile.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this.lblWsProfile.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblWsProfile.Location = new System.Drawing.Point(16, 35);
            this.lblWsProfile.Name = "lblWsProfile";
            this.lblWsProfile.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblWsProfile.Size = new System.Drawing.Size(94, 17);
            this.lblWsProfile.TabIndex = 10;
            this.lblWsProfile.Text = "Ws profile";
            this.lblWsProfile.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            // 
            // FieldHandlerBase
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 17F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(882, 553);
            this.Margin = new System.Windows.Forms.Padding(0, 1, 0, 1);
            this.MinimumSize = new System.Drawing.Size(92, 145);
            this.Name = "FieldHandlerBase";
            this.Text = "FieldHandler";
            ((System.ComponentModel.ISupportInitialize)(this.pnlControls)).EndInit();
            this.pnlControls.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.tabControl)).EndInit();
            this.tabControl.ResumeLayout(false);
            this.tabZwsFieldHandler.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.cmbWsProfile2.Properties)).EndInit();
            this.ResumeLayout(false);

        }
        private DevExpress.XtraTab.XtraTabControl tabControl;
        private DevExpress.XtraTab.XtraTabPage tabZwsFieldHandler;
        private QUAVORIXLabelControl lblWsProfile;
        private DbSearchComboBox cmbWsProfile2;
    }
}
