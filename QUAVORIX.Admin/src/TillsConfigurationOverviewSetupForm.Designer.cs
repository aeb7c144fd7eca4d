using QUAVORIX.Admin.Components;

namespace QUAVORIX.Admin
{
	public class TillsConfigurationOverviewSetupForm : QUAVORIX.Admin.Components.GenericAdminForm
	{
		private int _tillsNumber;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		protected DevExpress.XtraEditors.SimpleButton btnClear;
		protected DbSearchComboBox cbVisibilityCriteria;
		protected QUAVORIXLabelControl lblVisibilityCriteria;
		private DbCheckedListBox clbShops;
		private QUAVORIXLabelControl lblShop;
		protected DevExpress.XtraEditors.SimpleButton btnContinue;
		protected DevExpress.XtraEditors.SimpleButton btnAbort;
		private System.Windows.Forms.PictureBox pictureBoxWarning;
		protected QUAVORIXLabelControl lblMessage;

		public TillsConfigurationOverviewSetupForm(int tills)
		{
			_tillsNumber = tills;
			this.InitializeComponent();
		}

		internal System.Collections.Specialized.StringCollection SelectedShopsIds { get; private set; }

		internal int SelectedVisibilityCriteriaId { get; private set; }
		private System.Collections.Generic.IEnumerable<QUAVORIX.Admin.Components.DbCheckedListBox> CheckedListBoxes
		{
			get
			{
				return this.Controls.GetAllControlsOfType<DbCheckedListBox>();
			}
		}
		private int GetVisibilityCriteriaId()
		{
			int visibilityCriteriaId = QUAVORIX.Utilities.SafeConvert.ToInt32(QUAVORIX.Admin.Components.Globals.Operator["visibility_criteria_id"]);
			if (this.cbVisibilityCriteria.EditValue != System.DBNull.Value)
			{
				visibilityCriteriaId = QUAVORIX.Utilities.SafeConvert.ToInt32(this.cbVisibilityCriteria.EditValue);
			}
			return visibilityCriteriaId;
		}
		private void btnClear_Click(object sender, System.EventArgs e)
		{
			foreach (var item in CheckedListBoxes)
				item.Clear();
		}
		private void btnOpen_Click(object sender, System.EventArgs e)
		{
			this.SelectedShopsIds = this.clbShops.GetSelectedItemsIDs();
			this.SelectedVisibilityCriteriaId = this.GetVisibilityCriteriaId();
			this.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.Close();
		}

		private void btnClose_Click(object sender, System.EventArgs e)
		{
			this.DialogResult = System.Windows.Forms.DialogResult.Abort;
		        this.Close();
		}

		private void TillsConfigurationOverviewSetupForm_Load(object sender, System.EventArgs e)
		{
			this.clbShops.FillListBox();

			this.Icon = System.Drawing.SystemIcons.Warning;
			pictureBoxWarning.Image = System.Drawing.SystemIcons.Warning.ToBitmap();
			lblMessage.Text = string.Format(QUAVORIX.Translation.Trl.T("Your configuration contains {0} tills, so loading all data may take some time. We suggest you use the proposed filters."), this._tillsNumber);
		}
		private void cbVisibilityCriteria_EditValueChanged(object sender, System.EventArgs e)
		{
			this.clbShops.Clear();
			this.clbShops.ListFillSql[this.clbShops.ListFillSql.Length - 1] = VisibilityAnalyser.GetShopIDMacroFromVisibility(this.GetVisibilityCriteriaId().ToString());
			this.clbShops.FillListBox();
		}
		#region Windows Form Designer generated code
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (this.components != null))
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.btnClear = new DevExpress.XtraEditors.SimpleButton();
			this.cbVisibilityCriteria = new QUAVORIX.Admin.Components.DbSearchComboBox();
			this.lblVisibilityCriteria = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
			this.clbShops = new QUAVORIX.Admin.Components.DbCheckedListBox();
			this.lblShop = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
			this.btnContinue = new DevExpress.XtraEditors.SimpleButton();
			this.btnAbort = new DevExpress.XtraEditors.SimpleButton();
			this.pictureBoxWarning = new System.Windows.Forms.PictureBox();
			this.lblMessage = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
			((System.ComponentModel.ISupportInitialize)(this.cbVisibilityCriteria.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.clbShops)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureBoxWarning)).BeginInit();
			this.SuspendLayout();
			// 
			// btnClear
			// 
			this.btnClear.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Bottom));
			this.btnClear.Location = new System.Drawing.Point(116, 476);
			this.btnClear.Name = "btnClear";
			this.btnClear.Size = new System.Drawing.Size(96, 38);
			this.btnClear.TabIndex = 60;
			this.btnClear.Text = "Clear all";
			this.btnClear.Click += new System.EventHandler(this.btnClear_Click);
			// 
			// cbVisibilityCriteria
			// 
			this.cbVisibilityCriteria.AlphanumericSort = true;
			this.cbVisibilityCriteria.ComboFillSql = new string[] {
        "SELECT ",
        "VISIBILITY_CRITERIA.id,",
        "VISIBILITY_CRITERIA.code,",
        "VISIBILITY_CRITERIA.description ",
        "FROM visibility_criteria",
        "LEFT OUTER JOIN visibility_categories vcat ON ",
        "VISIBILITY_CRITERIA.visibility_category_id = vcat.id",
        "WHERE",
        "COALESCE (vcat.apply_shoptills, 1) = 1",
        "!!FullAccessVisibilityTableFilter"};
			this.cbVisibilityCriteria.DbController = null;
			this.cbVisibilityCriteria.DbFieldName = "VISIBILITY_CRITERIA_ID";
			this.cbVisibilityCriteria.EditValue = "";
			this.cbVisibilityCriteria.EditWidth = 80;
			this.cbVisibilityCriteria.LabelControl = this.lblVisibilityCriteria;
			this.cbVisibilityCriteria.Location = new System.Drawing.Point(116, 98);
			this.cbVisibilityCriteria.Name = "cbVisibilityCriteria";
			this.cbVisibilityCriteria.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			this.cbVisibilityCriteria.SearchColumnNames = new string[] {
        "Code",
        "Description"};
			this.cbVisibilityCriteria.SearchMode = DbSearchMode.Like;
			this.cbVisibilityCriteria.Size = new System.Drawing.Size(272, 20);
			this.cbVisibilityCriteria.TabIndex = 57;
			this.cbVisibilityCriteria.ToOpenFormName = null;
			this.cbVisibilityCriteria.EditValueChanged += new System.EventHandler(this.cbVisibilityCriteria_EditValueChanged);
			// 
			// lblVisibilityCriteria
			// 
			this.lblVisibilityCriteria.Appearance.BackColor = System.Drawing.Color.Transparent;
			this.lblVisibilityCriteria.Appearance.Options.UseBackColor = true;
			this.lblVisibilityCriteria.Appearance.Options.UseTextOptions = true;
			this.lblVisibilityCriteria.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
			this.lblVisibilityCriteria.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
			this.lblVisibilityCriteria.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
			this.lblVisibilityCriteria.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
			this.lblVisibilityCriteria.Location = new System.Drawing.Point(12, 95);
			this.lblVisibilityCriteria.Name = "lblVisibilityCriteria";
			this.lblVisibilityCriteria.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
			this.lblVisibilityCriteria.Size = new System.Drawing.Size(98, 26);
			this.lblVisibilityCriteria.TabIndex = 56;
			this.lblVisibilityCriteria.Text = "Visibility criteria";
			this.lblVisibilityCriteria.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// clbShops
			// 
			this.clbShops.AlphanumericSort = true;
			this.clbShops.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left));
			this.clbShops.CheckOnClick = true;
			this.clbShops.ListFillSql = new string[] {
        "SELECT id,CAST(code AS VARCHAR(30))||' '||description",
        "FROM shops",
        "WHERE 1=1",
        "!!ShopsFilter"};
			this.clbShops.Location = new System.Drawing.Point(116, 128);
			this.clbShops.Name = "clbShops";
			this.clbShops.NullDescription = null;
			this.clbShops.SearchMinNumChars = 0;
			this.clbShops.SearchText = "";
			this.clbShops.SelectedIndex = -1;
			this.clbShops.ShowSearchEdit = true;
			this.clbShops.Size = new System.Drawing.Size(272, 327);
			this.clbShops.TabIndex = 59;
			// 
			// lblShop
			// 
			this.lblShop.Appearance.Options.UseTextOptions = true;
			this.lblShop.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
			this.lblShop.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Top;
			this.lblShop.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
			this.lblShop.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
			this.lblShop.Location = new System.Drawing.Point(12, 127);
			this.lblShop.Name = "lblShop";
			this.lblShop.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
			this.lblShop.Size = new System.Drawing.Size(98, 26);
			this.lblShop.TabIndex = 58;
			this.lblShop.Text = "Shops";
			this.lblShop.TextAlign = System.Drawing.ContentAlignment.TopLeft;
			// 
			// btnContinue
			// 
			this.btnContinue.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Bottom));
			this.btnContinue.Location = new System.Drawing.Point(4, 476);
			this.btnContinue.Name = "btnContinue";
			this.btnContinue.Size = new System.Drawing.Size(96, 38);
			this.btnContinue.TabIndex = 60;
			this.btnContinue.Text = "Continue";
			this.btnContinue.Click += new System.EventHandler(this.btnOpen_Click);
			// 
			// btnAbort
			// 
			this.btnAbort.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Bottom));
			this.btnAbort.Location = new System.Drawing.Point(292, 476);
			this.btnAbort.Name = "btnAbort";
			this.btnAbort.Size = new System.Drawing.Size(96, 38);
			this.btnAbort.TabIndex = 60;
			this.btnAbort.Text = "Abort";
			this.btnAbort.Click += new System.EventHandler(this.btnClose_Click);
			// 
			// pictureBoxWarning
			// 
			this.pictureBoxWarning.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
			this.pictureBoxWarning.Location = new System.Drawing.Point(23, 25);
			this.pictureBoxWarning.Name = "pictureBoxWarning";
			this.pictureBoxWarning.Size = new System.Drawing.Size(58, 47);
			this.pictureBoxWarning.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
			this.pictureBoxWarning.TabIndex = 61;
			this.pictureBoxWarning.TabStop = false;
			// 
			// lblMessage
			// 
			this.lblMessage.Appearance.BackColor = System.Drawing.Color.Transparent;
			this.lblMessage.Appearance.Options.UseBackColor = true;
			this.lblMessage.Appearance.Options.UseTextOptions = true;
			this.lblMessage.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
			this.lblMessage.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
			this.lblMessage.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
			this.lblMessage.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
			this.lblMessage.Location = new System.Drawing.Point(118, 12);
			this.lblMessage.Name = "lblMessage";
			this.lblMessage.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
			this.lblMessage.Size = new System.Drawing.Size(270, 70);
			this.lblMessage.TabIndex = 62;
			this.lblMessage.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// TillsConfigurationOverviewSetupForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(401, 526);
			this.Controls.Add(this.lblMessage);
			this.Controls.Add(this.pictureBoxWarning);
			this.Controls.Add(this.btnContinue);
			this.Controls.Add(this.btnAbort);
			this.Controls.Add(this.btnClear);
			this.Controls.Add(this.cbVisibilityCriteria);
			this.Controls.Add(this.lblVisibilityCriteria);
			this.Controls.Add(this.clbShops);
			this.Controls.Add(this.lblShop);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.MaximizeBox = false;
			this.MenuText = "TillsConfigurationOverviewSetupForm";
			this.MinimizeBox = false;
			this.Name = "TillsConfigurationOverviewSetupForm";
			this.ShowInTaskbar = false;
			this.Text = "Tills Configuration Overview Setup";
			this.Load += new System.EventHandler(this.TillsConfigurationOverviewSetupForm_Load);
			((System.ComponentModel.ISupportInitialize)(this.cbVisibilityCriteria.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.clbShops)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureBoxWarning)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion
	}
}
