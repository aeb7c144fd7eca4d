using QUAVORIX.Admin.Components;
namespace QUAVORIX.Admin
{
	partial class TillLocalSetupForm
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
            this.lblTillDescription = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.chkEnabled = new QUAVORIX.Admin.Components.DbCheckEdit();
            this.grdDetails = new QUAVORIX.Admin.Components.DbGrid();
            this.vwDetails = new DevExpress.XtraGrid.Views.Grid.GridView();
            ((System.ComponentModel.ISupportInitialize)(this.pnlControls)).BeginInit();
            this.pnlControls.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grdDetails)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.vwDetails)).BeginInit();
            this.SuspendLayout();
            // 
            // pnlControls
            // 
            this.pnlControls.Controls.Add(this.lblTillDescription);
            this.pnlControls.Controls.Add(this.chkEnabled);
            this.pnlControls.Controls.Add(this.grdDetails);
            this.pnlControls.Location = new System.Drawing.Point(0, 0);
            this.pnlControls.Size = new System.Drawing.Size(600, 450);
            // 
            // dbController
            // 
            this.dbController.DbTableName = "TILLS_LOCAL_SETUP";
            this.dbController.SaveExtraRecordData += new QUAVORIX.Admin.Components.RecordHandlingEvent(this.dbController_SaveExtraRecordData);
            this.dbController.AssignUnboundedControls += new QUAVORIX.Admin.Components.TableHandlingEvent(this.dbController_AssignUnboundedControls);
            // 
            // lblTillDescription
            // 
            this.lblTillDescription.Location = new System.Drawing.Point(10, 10);
            this.lblTillDescription.Name = "lblTillDescription";
            this.lblTillDescription.Size = new System.Drawing.Size(580, 26);
            // 
            // chkEnabled
            // 
            this.chkEnabled.DbController = this.dbController;
            this.chkEnabled.DbFieldName = "ENABLED";
            this.chkEnabled.Location = new System.Drawing.Point(10, 42);
            this.chkEnabled.Name = "chkEnabled";
            this.chkEnabled.Properties.Caption = "Local setup enabled";
            this.chkEnabled.Size = new System.Drawing.Size(300, 19);
            this.chkEnabled.TabIndex = 0;
            // 
            // grdDetails
            // 
            this.grdDetails.DbController = this.dbController;
            this.grdDetails.DbTableName = "TILLS_LOCAL_SETUP_DETAILS";
            this.grdDetails.ForeignKeyField = "LOCAL_SETUP_ID";
            this.grdDetails.Location = new System.Drawing.Point(10, 70);
            this.grdDetails.MainView = this.vwDetails;
            this.grdDetails.Name = "grdDetails";
            this.grdDetails.Size = new System.Drawing.Size(580, 370);
            this.grdDetails.TabIndex = 1;
            this.grdDetails.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.vwDetails});
            // 
            // vwDetails
            // 
            this.vwDetails.GridControl = this.grdDetails;
            this.vwDetails.Name = "vwDetails";
            this.vwDetails.OptionsView.NewItemRowPosition = DevExpress.XtraGrid.Views.Grid.NewItemRowPosition.Bottom;
            this.vwDetails.OptionsView.ShowGroupPanel = false;
            // 
            // TillLocalSetupForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.ClientSize = new System.Drawing.Size(600, 450);
            this.HideSearchGrid = true;
            this.Name = "TillLocalSetupForm";
            this.Text = "Till local setup";
            ((System.ComponentModel.ISupportInitialize)(this.pnlControls)).EndInit();
            this.pnlControls.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.grdDetails)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.vwDetails)).EndInit();
            this.ResumeLayout(false);

		}

		#endregion

		protected QUAVORIXLabelControl lblTillDescription;
		protected DbCheckEdit chkEnabled;
		protected DbGrid grdDetails;
		protected DevExpress.XtraGrid.Views.Grid.GridView vwDetails;
	}
}
