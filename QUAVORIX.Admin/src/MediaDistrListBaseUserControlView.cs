/*
 * Adds a bulk-insert group box to the second panel of the inherited split container, below the
 * scrollable item list, holding a distribution-group combo and a button. The button's click casts
 * _presenter to IMediaDistrListBaseUserControlPresenter and calls BulkInsert, so nothing happens
 * when _presenter is null or lacks that interface. The group box and combo are exposed as plain
 * Controls for the presenter to work with.
 */
using System.Windows.Forms;
using DevExpress.XtraEditors;
using QUAVORIX.Admin;
using QUAVORIX.Admin.Components;

namespace QUAVORIX.Admin
{
	/// <summary>
	/// List container with a bulk-insert panel below the item list.
	/// </summary>
	public class MediaDistrListBaseUserControlView : QUAVORIXListViewUserControl, IMediaDistrListBaseUserControlView
	{
		/// <summary>
		/// InitializeComponent never assigns this container, so it stays null and the Dispose
		/// branch is skipped.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		protected GroupControl gbBulkInsert;
		/// <summary>
		/// DbFieldName is empty here, so unlike the item view's combo this one names no record
		/// field; its list comes from the same distribution_groups query.
		/// </summary>
		protected DbSearchComboBox cbDistrGrp;
		protected QUAVORIXLabelControl lblDistrGrp;
		protected SimpleButton btnBulkInsert;

		/// <summary>
		/// Must be set before the presenter's Initialize runs, because it goes into Path.Combine
		/// there and a null value makes that call throw.
		/// </summary>
		[System.ComponentModel.Category("QUAVORIX Admin")]
		[System.ComponentModel.Description("Prefix by media type used to store files on the server and local temporary folder.")]
		public string MediaTypeFolderPrefix { get; set; }

		/// <summary>
		/// Controls are created first so that TranslateForm finds them to translate.
		/// </summary>
		public MediaDistrListBaseUserControlView()
		{
			InitializeComponent();

			Globals.TranslateForm(this);
		}

		/// <summary>
		/// Exposed so the presenter can enable the panel and clear the group selection.
		/// </summary>
		public Control GgBulkInsert => gbBulkInsert;
		public Control CbDistrGrp => cbDistrGrp;

		/// <summary>
		/// This base view creates no presenter of its own.
		/// </summary>
		public override IListableContainerPresenter CreatePresenter(IListableContainerView view)
		{
			return null;
		}

		/// <summary>
		/// Does nothing when the presenter lacks the bulk-insert interface.
		/// </summary>
		private void btnBulkInsert_Click(object sender, System.EventArgs e)
		{
			(_presenter as IMediaDistrListBaseUserControlPresenter)?.BulkInsert();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.gbBulkInsert = new DevExpress.XtraEditors.GroupControl();
			this.cbDistrGrp = new QUAVORIX.Admin.Components.DbSearchComboBox();
			this.lblDistrGrp = new QUAVORIXLabelControl();
			this.btnBulkInsert = new DevExpress.XtraEditors.SimpleButton();
			((System.ComponentModel.ISupportInitialize)(this.splitContainer)).BeginInit();
			this.splitContainer.Panel2.SuspendLayout();
			this.splitContainer.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.gbBulkInsert)).BeginInit();
			this.gbBulkInsert.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.cbDistrGrp.Properties)).BeginInit();
			this.SuspendLayout();
			// 
			// xtraScrollableControl
			// 
			this.xtraScrollableControl.Size = new System.Drawing.Size(492, 220);
			// 
			// splitContainer
			// 
			this.splitContainer.Panel2.Controls.Add(this.gbBulkInsert);
			this.splitContainer.Size = new System.Drawing.Size(500, 336);
			this.splitContainer.SplitterDistance = 228;
			// 
			// gbBulkInsert
			// 
			this.gbBulkInsert.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.gbBulkInsert.Controls.Add(this.cbDistrGrp);
			this.gbBulkInsert.Controls.Add(this.lblDistrGrp);
			this.gbBulkInsert.Controls.Add(this.btnBulkInsert);
			this.gbBulkInsert.Location = new System.Drawing.Point(191, 3);
			this.gbBulkInsert.Name = "gbBulkInsert";
			this.gbBulkInsert.Size = new System.Drawing.Size(302, 87);
			this.gbBulkInsert.TabIndex = 0;
			this.gbBulkInsert.Text = "Bulk Insert";
			// 
			// cbDistrGrp
			// 
			this.cbDistrGrp.AlphanumericSort = true;
			this.cbDistrGrp.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.cbDistrGrp.ComboFillSql = new string[] {
        "SELECT dg.id, dg.code, dg.description",
        "FROM distribution_groups dg ",
        "ORDER BY dg.code"};
			this.cbDistrGrp.DbController = null;
			this.cbDistrGrp.DbFieldName = "";
			this.cbDistrGrp.EditValue = "";
			this.cbDistrGrp.EditWidth = 80;
			this.cbDistrGrp.ExactMatch = false;
			this.cbDistrGrp.Location = new System.Drawing.Point(106, 23);
			this.cbDistrGrp.Name = "cbDistrGrp";
			this.cbDistrGrp.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			this.cbDistrGrp.SearchColumnNames = new string[] {
        "Code",
        "Description"};
			this.cbDistrGrp.SearchMode = QUAVORIX.Admin.Components.DbSearchMode.Like;
			this.cbDistrGrp.Size = new System.Drawing.Size(189, 20);
			this.cbDistrGrp.TabIndex = 1;
			this.cbDistrGrp.ToOpenFormName = "GroupsForm";
			// 
			// lblDistrGrp
			// 
			this.lblDistrGrp.Appearance.BackColor = System.Drawing.Color.Transparent;
			this.lblDistrGrp.Appearance.Options.UseBackColor = true;
			this.lblDistrGrp.Appearance.Options.UseTextOptions = true;
			this.lblDistrGrp.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
			this.lblDistrGrp.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
			this.lblDistrGrp.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
			this.lblDistrGrp.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
			this.lblDistrGrp.Location = new System.Drawing.Point(6, 20);
			this.lblDistrGrp.Name = "lblDistrGrp";
			this.lblDistrGrp.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
			this.lblDistrGrp.Size = new System.Drawing.Size(102, 26);
			this.lblDistrGrp.TabIndex = 0;
			this.lblDistrGrp.Text = "Distribution group";
			this.lblDistrGrp.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// btnBulkInsert
			// 
			this.btnBulkInsert.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.btnBulkInsert.Location = new System.Drawing.Point(185, 49);
			this.btnBulkInsert.Name = "btnBulkInsert";
			this.btnBulkInsert.Size = new System.Drawing.Size(110, 32);
			this.btnBulkInsert.TabIndex = 2;
			this.btnBulkInsert.Text = "Bulk Insert";
			this.btnBulkInsert.Click += new System.EventHandler(this.btnBulkInsert_Click);
			// 
			// MediaDistrListUserControlView
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Name = "MediaDistrListUserControlView";
			this.Size = new System.Drawing.Size(500, 336);
			this.splitContainer.Panel2.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.splitContainer)).EndInit();
			this.splitContainer.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.gbBulkInsert)).EndInit();
			this.gbBulkInsert.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.cbDistrGrp.Properties)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion
	}
}
