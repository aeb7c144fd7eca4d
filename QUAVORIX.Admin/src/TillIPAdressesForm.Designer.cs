namespace QUAVORIX.Admin
{
    partial class TillIPAdressesForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.grdTillIPAddresses = new DevExpress.XtraGrid.GridControl();
            this.vwTillIPAddresses = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gcIPAddress = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcIPPort = new DevExpress.XtraGrid.Columns.GridColumn();
            ((System.ComponentModel.ISupportInitialize)(this.grdTillIPAddresses)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.vwTillIPAddresses)).BeginInit();
            this.SuspendLayout();
            // 
            // grdTillIPAddresses
            // 
            this.grdTillIPAddresses.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grdTillIPAddresses.Location = new System.Drawing.Point(0, 0);
            this.grdTillIPAddresses.MainView = this.vwTillIPAddresses;
            this.grdTillIPAddresses.Name = "grdTillIPAddresses";
            this.grdTillIPAddresses.Size = new System.Drawing.Size(338, 247);
            this.grdTillIPAddresses.TabIndex = 0;
            this.grdTillIPAddresses.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.vwTillIPAddresses});
            // 
            // vwTillIPAddresses
            // 
            this.vwTillIPAddresses.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.gcIPAddress,
            this.gcIPPort});
            this.vwTillIPAddresses.GridControl = this.grdTillIPAddresses;
            this.vwTillIPAddresses.Name = "vwTillIPAddresses";
            this.vwTillIPAddresses.OptionsBehavior.Editable = false;
            this.vwTillIPAddresses.OptionsView.EnableAppearanceEvenRow = true;
            this.vwTillIPAddresses.OptionsView.EnableAppearanceOddRow = true;
            this.vwTillIPAddresses.OptionsView.ShowGroupPanel = false;
            // 
            // gcIPAddress
            // 
            this.gcIPAddress.Caption = "IP Address";
            this.gcIPAddress.FieldName = "IP_ADDRESS";
            this.gcIPAddress.Name = "gcIPAddress";
            this.gcIPAddress.Visible = true;
            this.gcIPAddress.VisibleIndex = 0;
            // 
            // gcIPPort
            // 
            this.gcIPPort.Caption = "Port";
            this.gcIPPort.FieldName = "PORT";
            this.gcIPPort.Name = "gcIPPort";
            this.gcIPPort.Visible = true;
            this.gcIPPort.VisibleIndex = 1;
            // 
            // TillIPAdressesForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(338, 247);
            this.Controls.Add(this.grdTillIPAddresses);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "TillIPAdressesForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Till IP addresses";
            ((System.ComponentModel.ISupportInitialize)(this.grdTillIPAddresses)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.vwTillIPAddresses)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private DevExpress.XtraGrid.GridControl grdTillIPAddresses;
        private DevExpress.XtraGrid.Views.Grid.GridView vwTillIPAddresses;
        private DevExpress.XtraGrid.Columns.GridColumn gcIPAddress;
        private DevExpress.XtraGrid.Columns.GridColumn gcIPPort;
    }
}
