using QUAVORIX.Admin.Components;
namespace QUAVORIX.Admin
{
	partial class VendingMachineConfigurationForm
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
            this.grdArticles = new QUAVORIX.Admin.Components.DbGrid();
            this.vwArticles = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.btnSave = new DevExpress.XtraEditors.SimpleButton();
            this.btnClose = new DevExpress.XtraEditors.SimpleButton();
            ((System.ComponentModel.ISupportInitialize)(this.pnlControls)).BeginInit();
            this.pnlControls.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grdArticles)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.vwArticles)).BeginInit();
            this.SuspendLayout();
            // 
            // pnlControls
            // 
            this.pnlControls.Controls.Add(this.grdArticles);
            this.pnlControls.Controls.Add(this.btnSave);
            this.pnlControls.Controls.Add(this.btnClose);
            this.pnlControls.Location = new System.Drawing.Point(0, 0);
            this.pnlControls.Size = new System.Drawing.Size(600, 450);
            // 
            // dbController
            // 
            this.dbController.DbTableName = "TILLS";
            this.dbController.AssignUnboundedControls += new QUAVORIX.Admin.Components.TableHandlingEvent(this.dbController_AssignUnboundedControls);
            // 
            // grdArticles
            // 
            this.grdArticles.DbController = this.dbController;
            this.grdArticles.DbTableName = "VENDING_MACHINE_ARTICLES";
            this.grdArticles.ForeignKeyField = "TILL_ID";
            this.grdArticles.Location = new System.Drawing.Point(10, 10);
            this.grdArticles.MainView = this.vwArticles;
            this.grdArticles.Name = "grdArticles";
            this.grdArticles.Size = new System.Drawing.Size(580, 390);
            this.grdArticles.TabIndex = 0;
            this.grdArticles.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.vwArticles});
            // 
            // vwArticles
            // 
            this.vwArticles.GridControl = this.grdArticles;
            this.vwArticles.Name = "vwArticles";
            this.vwArticles.OptionsView.NewItemRowPosition = DevExpress.XtraGrid.Views.Grid.NewItemRowPosition.Bottom;
            this.vwArticles.OptionsView.ShowGroupPanel = false;
            // 
            // btnSave
            // 
            this.btnSave.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnSave.Location = new System.Drawing.Point(364, 410);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(110, 30);
            this.btnSave.TabIndex = 1;
            this.btnSave.Text = "Save";
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // btnClose
            // 
            this.btnClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnClose.Location = new System.Drawing.Point(480, 410);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(110, 30);
            this.btnClose.TabIndex = 2;
            this.btnClose.Text = "Close";
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // VendingMachineConfigurationForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.CancelButton = this.btnClose;
            this.ClientSize = new System.Drawing.Size(600, 450);
            this.HideSearchGrid = true;
            this.Name = "VendingMachineConfigurationForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Vending machine articles";
            ((System.ComponentModel.ISupportInitialize)(this.pnlControls)).EndInit();
            this.pnlControls.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.grdArticles)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.vwArticles)).EndInit();
            this.ResumeLayout(false);

		}

		#endregion

		protected DbGrid grdArticles;
		protected DevExpress.XtraGrid.Views.Grid.GridView vwArticles;
		protected DevExpress.XtraEditors.SimpleButton btnSave;
		protected DevExpress.XtraEditors.SimpleButton btnClose;
	}
}
