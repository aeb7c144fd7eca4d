namespace Report.SetupQRCode
{
	partial class ReportSetupQRCodeParametersForm
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		private DevExpress.XtraEditors.GroupControl gbShops;
		private QUAVORIX.Admin.Components.DbCheckedListBox clbShops;
		private DevExpress.XtraEditors.GroupControl gbTills;
		private QUAVORIX.Admin.Components.DbCheckedListBox clbTills;
		private System.Windows.Forms.CheckBox cbShowDetails;
		private QUAVORIX.Admin.Components.QUAVORIXLabelControl lblParametersSet;
		private QUAVORIX.Admin.Components.DbReportParameterSaver dbReportParameterSaver;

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
		/// Required method for Designer support.
		/// </summary>
		private void InitializeComponent()
		{
			this.gbShops = new DevExpress.XtraEditors.GroupControl();
			this.clbShops = new QUAVORIX.Admin.Components.DbCheckedListBox();
			this.gbTills = new DevExpress.XtraEditors.GroupControl();
			this.clbTills = new QUAVORIX.Admin.Components.DbCheckedListBox();
			this.cbShowDetails = new System.Windows.Forms.CheckBox();
			this.lblParametersSet = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
			this.dbReportParameterSaver = new QUAVORIX.Admin.Components.DbReportParameterSaver();
			((System.ComponentModel.ISupportInitialize)(this.gcPageOrientation)).BeginInit();
			this.gcPageOrientation.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.rdGroupPortrait.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.rdGroupLandscape.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.cbReportLanguage.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.cbCurrency.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.gbShops)).BeginInit();
			this.gbShops.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.clbShops)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.gbTills)).BeginInit();
			this.gbTills.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.clbTills)).BeginInit();
			this.SuspendLayout();
			// 
			// btnClose
			// 
			this.btnClose.Location = new System.Drawing.Point(321, 468);
			// 
			// btnStart
			// 
			this.btnStart.Location = new System.Drawing.Point(37, 468);
			this.btnStart.Click += new System.EventHandler(this.btnStart_Click);
			// 
			// lblTitle
			// 
			this.lblTitle.Appearance.Font = new System.Drawing.Font("Tahoma", 18F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lblTitle.Appearance.ForeColor = System.Drawing.Color.Firebrick;
			this.lblTitle.Appearance.Options.UseFont = true;
			this.lblTitle.Appearance.Options.UseForeColor = true;
			this.lblTitle.Appearance.Options.UseTextOptions = true;
			this.lblTitle.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
			this.lblTitle.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
			this.lblTitle.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
			this.lblTitle.Size = new System.Drawing.Size(450, 52);
			this.lblTitle.Text = "Report Setup QR Code";
			// 
			// gcPageOrientation
			// 
			this.gcPageOrientation.Location = new System.Drawing.Point(105, 415);
			this.gcPageOrientation.Visible = true;
			// 
			// rdGroupPortrait
			// 
			this.rdGroupPortrait.EditValue = true;
			this.rdGroupPortrait.TabStop = true;
			// 
			// rdGroupLandscape
			// 
			this.rdGroupLandscape.EditValue = false;
			this.rdGroupLandscape.TabStop = false;
			// 
			// lCustomReports
			// 
			this.lCustomReports.Appearance.Options.UseTextOptions = true;
			this.lCustomReports.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
			this.lCustomReports.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
			this.lCustomReports.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
			this.lCustomReports.Location = new System.Drawing.Point(37, 133);
			this.lCustomReports.Size = new System.Drawing.Size(104, 26);
			this.lCustomReports.Visible = true;
			// 
			// cbCustomReports
			// 
			this.cbCustomReports.Location = new System.Drawing.Point(147, 139);
			this.cbCustomReports.Size = new System.Drawing.Size(268, 20);
			this.cbCustomReports.Visible = true;
			// 
			// cbReportLanguage
			// 
			this.cbReportLanguage.Location = new System.Drawing.Point(147, 87);
			this.cbReportLanguage.Size = new System.Drawing.Size(270, 20);
			this.cbReportLanguage.Visible = true;
			// 
			// lblReportLanguage
			// 
			this.lblReportLanguage.Appearance.BackColor = System.Drawing.Color.Transparent;
			this.lblReportLanguage.Appearance.Options.UseBackColor = true;
			this.lblReportLanguage.Appearance.Options.UseTextOptions = true;
			this.lblReportLanguage.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
			this.lblReportLanguage.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
			this.lblReportLanguage.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
			this.lblReportLanguage.Location = new System.Drawing.Point(37, 81);
			this.lblReportLanguage.Size = new System.Drawing.Size(54, 26);
			this.lblReportLanguage.Visible = true;
			// 
			// cbCurrency
			// 
			this.cbCurrency.Location = new System.Drawing.Point(320, 87);
			// 
			// lblCurrency
			// 
			this.lblCurrency.Appearance.Options.UseTextOptions = true;
			this.lblCurrency.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
			this.lblCurrency.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Top;
			this.lblCurrency.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
			this.lblCurrency.Location = new System.Drawing.Point(263, 90);
			// 
			// gbShops
			// 
			this.gbShops.Controls.Add(this.clbShops);
			this.gbShops.Location = new System.Drawing.Point(37, 165);
			this.gbShops.Name = "gbShops";
			this.gbShops.Size = new System.Drawing.Size(380, 123);
			this.gbShops.TabIndex = 35;
			this.gbShops.Text = "Shops";
			// 
			// clbShops
			// 
			this.clbShops.CheckOnClick = true;
			this.clbShops.Dock = System.Windows.Forms.DockStyle.Fill;
			this.clbShops.ListFillSql = new string[] {
		"SELECT id,CAST(code AS VARCHAR(30))||\' \'||description",
		"FROM shops",
		"!!ShopsFilter",
		"ORDER BY code"};
			this.clbShops.Location = new System.Drawing.Point(2, 20);
			this.clbShops.Name = "clbShops";
			this.clbShops.NullDescription = null;
			this.clbShops.SearchMinNumChars = 0;
			this.clbShops.SearchText = "";
			this.clbShops.SelectedIndex = -1;
			this.clbShops.ShowSearchEdit = true;
			this.clbShops.Size = new System.Drawing.Size(376, 101);
			this.clbShops.TabIndex = 22;
			// 
			// gbTills
			// 
			this.gbTills.Controls.Add(this.clbTills);
			this.gbTills.Location = new System.Drawing.Point(37, 292);
			this.gbTills.Name = "gbTills";
			this.gbTills.Size = new System.Drawing.Size(380, 117);
			this.gbTills.TabIndex = 34;
			this.gbTills.Text = "Tills";
			// 
			// clbTills
			// 
			this.clbTills.CheckOnClick = true;
			this.clbTills.Dock = System.Windows.Forms.DockStyle.Fill;
			this.clbTills.ListFillSql = new string[] {
		"SELECT tills.id,CAST(tills.code AS VARCHAR(30))||\' \'||tills.description",
		"FROM tills, shops ",
		"WHERE shops.id=tills.shop_id ",
		"!!ShopsFilter",
		"ORDER BY tills.code"};
			this.clbTills.Location = new System.Drawing.Point(2, 20);
			this.clbTills.Name = "clbTills";
			this.clbTills.NullDescription = null;
			this.clbTills.SearchMinNumChars = 0;
			this.clbTills.SearchText = "";
			this.clbTills.SelectedIndex = -1;
			this.clbTills.ShowSearchEdit = true;
			this.clbTills.Size = new System.Drawing.Size(376, 95);
			this.clbTills.TabIndex = 23;
			// 
			// cbShowDetails
			// 
			this.cbShowDetails.AutoSize = true;
			this.cbShowDetails.Location = new System.Drawing.Point(37, 63);
			this.cbShowDetails.Name = "cbShowDetails";
			this.cbShowDetails.Size = new System.Drawing.Size(86, 17);
			this.cbShowDetails.TabIndex = 36;
			this.cbShowDetails.Text = "Show details";
			this.cbShowDetails.UseVisualStyleBackColor = true;
			// 
			// lblParametersSet
			// 
			this.lblParametersSet.Appearance.Options.UseTextOptions = true;
			this.lblParametersSet.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
			this.lblParametersSet.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
			this.lblParametersSet.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
			this.lblParametersSet.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
			this.lblParametersSet.Location = new System.Drawing.Point(37, 107);
			this.lblParametersSet.Name = "lblParametersSet";
			this.lblParametersSet.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
			this.lblParametersSet.Size = new System.Drawing.Size(104, 26);
			this.lblParametersSet.TabIndex = 67;
			this.lblParametersSet.Text = "Parameters set";
			this.lblParametersSet.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// dbReportParameterSaver
			// 
			this.dbReportParameterSaver.Location = new System.Drawing.Point(147, 113);
			this.dbReportParameterSaver.Name = "dbReportParameterSaver";
			this.dbReportParameterSaver.SelectedIndex = -1;
			this.dbReportParameterSaver.Size = new System.Drawing.Size(268, 20);
			this.dbReportParameterSaver.TabIndex = 68;
			// 
			// ReportSetupQRCodeParametersForm
			// 
			this.ClientSize = new System.Drawing.Size(450, 515);
			this.Controls.Add(this.lblParametersSet);
			this.Controls.Add(this.dbReportParameterSaver);
			this.Controls.Add(this.cbShowDetails);
			this.Controls.Add(this.gbShops);
			this.Controls.Add(this.gbTills);
			this.MenuText = "Report Setup QR Code";
			this.Name = "ReportSetupQRCodeParametersForm";
			this.ReportName = "ReportSetupQRCode";
			this.Text = "Report SetupQRCode";
			this.Load += new System.EventHandler(this.ReportSetupQRCodeParametersForm_Load);
			this.Controls.SetChildIndex(this.cbCustomReports, 0);
			this.Controls.SetChildIndex(this.lCustomReports, 0);
			this.Controls.SetChildIndex(this.gcPageOrientation, 0);
			this.Controls.SetChildIndex(this.cbCurrency, 0);
			this.Controls.SetChildIndex(this.lblCurrency, 0);
			this.Controls.SetChildIndex(this.lblReportLanguage, 0);
			this.Controls.SetChildIndex(this.cbReportLanguage, 0);
			this.Controls.SetChildIndex(this.btnStart, 0);
			this.Controls.SetChildIndex(this.btnClose, 0);
			this.Controls.SetChildIndex(this.lblTitle, 0);
			this.Controls.SetChildIndex(this.gbTills, 0);
			this.Controls.SetChildIndex(this.gbShops, 0);
			this.Controls.SetChildIndex(this.cbShowDetails, 0);
			this.Controls.SetChildIndex(this.dbReportParameterSaver, 0);
			this.Controls.SetChildIndex(this.lblParametersSet, 0);
			((System.ComponentModel.ISupportInitialize)(this.gcPageOrientation)).EndInit();
			this.gcPageOrientation.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.rdGroupPortrait.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.rdGroupLandscape.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.cbReportLanguage.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.cbCurrency.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.gbShops)).EndInit();
			this.gbShops.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.clbShops)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.gbTills)).EndInit();
			this.gbTills.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.clbTills)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		#endregion
	}
}
