/*
 * Shows one media record's distribution group in a search combo and its default flag in a check
 * box. The combo fills its list by querying distribution_groups ordered by code, and searches Code
 * and Description with Like matching. The constructor hands the model to the base class, then
 * builds and translates the controls. Explicit IListableItemView members give the list container
 * direct access to the control's Click, Location, Size and BorderStyle.
 */
using System.Windows.Forms;
using DevExpress.XtraEditors;
using QUAVORIX.Admin;
using QUAVORIX.Admin.Components;

namespace QUAVORIX.Admin
{
	/// <summary>
	/// Item view for one media record, editing its distribution group (DISTRIBUTION_GROUP_ID) and
	/// default flag (IS_DEFAULT).
	/// </summary>
	public class MediaDistrItemMediaUserControlView : MediaDistrItemBaseUserControlView, IListableItemView
	{
		/// <summary>
		/// InitializeComponent never assigns this container, so it stays null and Dispose skips
		/// disposing it.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		protected QUAVORIXLabelControl lblDistrGrp;
		protected DbCheckEdit chkDefaultImg;
		/// <summary>
		/// Its ToOpenFormName is GroupsForm, and InitializeComponent sets DbController to null for
		/// both data-bound editors here.
		/// </summary>
		protected DbSearchComboBox cbDistrGrp;

		public MediaDistrItemMediaUserControlView(IListableItemModel model)
			: base(model)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			// Must run after InitializeComponent, because the controls it translates are created
			// there.
			Globals.TranslateForm(this);
		}

		/// <summary>
		/// Pairs this view with the media item presenter that drives it.
		/// </summary>
		protected override IListableItemPresenter CreatePresenter(IListableItemView view, IListableItemModel model)
		{
			return new MediaDistrItemMediaUserControlPresenter(view, model);
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// Owned components are released only on explicit disposal, not from a finalizer; base
			// disposal runs either way.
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
			this.lblDistrGrp = new QUAVORIXLabelControl();
			this.chkDefaultImg = new DbCheckEdit();
			this.cbDistrGrp = new DbSearchComboBox();
			((System.ComponentModel.ISupportInitialize)(this.chkDefaultImg.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.cbDistrGrp.Properties)).BeginInit();
			this.SuspendLayout();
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
			this.lblDistrGrp.Location = new System.Drawing.Point(7, 8);
			this.lblDistrGrp.Name = "lblDistrGrp";
			this.lblDistrGrp.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
			this.lblDistrGrp.Size = new System.Drawing.Size(110, 26);
			this.lblDistrGrp.TabIndex = 0;
			this.lblDistrGrp.Text = "Distribution group";
			this.lblDistrGrp.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// chkDefaultImg
			// 
			this.chkDefaultImg.DbController = null;
			this.chkDefaultImg.DbFieldName = "IS_DEFAULT";
			this.chkDefaultImg.Location = new System.Drawing.Point(7, 36);
			this.chkDefaultImg.Name = "chkDefaultImg";
			this.chkDefaultImg.Properties.Caption = "Default image";
			this.chkDefaultImg.Size = new System.Drawing.Size(120, 19);
			this.chkDefaultImg.TabIndex = 4;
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
			this.cbDistrGrp.DbFieldName = "DISTRIBUTION_GROUP_ID";
			this.cbDistrGrp.EditValue = "";
			this.cbDistrGrp.EditWidth = 80;
			this.cbDistrGrp.ExactMatch = false;
			this.cbDistrGrp.Location = new System.Drawing.Point(123, 12);
			this.cbDistrGrp.Name = "cbDistrGrp";
			this.cbDistrGrp.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			this.cbDistrGrp.SearchColumnNames = new string[] {
        "Code",
        "Description"};
			this.cbDistrGrp.SearchMode = DbSearchMode.Like;
			this.cbDistrGrp.Size = new System.Drawing.Size(290, 20);
			this.cbDistrGrp.TabIndex = 1;
			this.cbDistrGrp.ToOpenFormName = "GroupsForm";
			// 
			// MediaDistrItemUserControlView
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.cbDistrGrp);
			this.Controls.Add(this.chkDefaultImg);
			this.Controls.Add(this.lblDistrGrp);
			this.Name = "MediaDistrItemUserControlView";
			this.Size = new System.Drawing.Size(550, 115);
			((System.ComponentModel.ISupportInitialize)(this.chkDefaultImg.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.cbDistrGrp.Properties)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		#region IListableItemView
		/// <summary>
		/// Explicit interface members forward to the control's own members, so the list container
		/// can wire clicks and arrange items through the interface.
		/// </summary>
		event System.EventHandler QUAVORIX.Admin.Components.IListableItemView.Click
		{
			add
			{
				// Handlers go on the control's own Click event, so removing one through the
				// interface detaches the same delegate.
				this.Click += value;
			}
			remove
			{
				this.Click -= value;
			}
		}

		System.Drawing.Point IListableItemView.Location
		{
			get
			{
				return this.Location;
			}
			set
			{
				this.Location = value;
			}
		}

		System.Drawing.Size IListableItemView.Size
		{
			get
			{
				return this.Size;
			}
			set
			{
				this.Size = value;
			}
		}

		System.Windows.Forms.BorderStyle IListableItemView.BorderStyle
		{
			get
			{
				return this.BorderStyle;
			}
			set
			{
				this.BorderStyle = value;
			}
		}
		#endregion
	}
}
