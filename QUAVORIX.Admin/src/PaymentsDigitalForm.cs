/*
 * Defines an editor form for DIGITAL_PAYMENTS rows, built on FormBase. Each editor is bound to a
 * column of that table through the inherited dbController by its DbFieldName. The search list
 * shows id, code and a description taken first from the current language, then the main language,
 * then the row's own column. Designer setup runs once in the constructor.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using QUAVORIX.Admin.Components;

namespace QUAVORIX.Admin
{
	/// <summary>
	/// Summary description for Payments.
	/// </summary>
	public class PaymentsDigitalForm : FormBase
	{
		private QUAVORIXLabelControl lblDescription;
		private QUAVORIXLabelControl lblCode;
		/// <summary>
		/// Bound to DESCRIPTION; the controller names LAN_DIGITAL_PAYMENTS as its language table,
		/// and this editor searches with Equal rather than Like.
		/// </summary>
		private DbMultiLanguageEdit edDescription;
		private DbTextEdit edCode;
		/// <summary>
		/// Stores VISIBILITY_CRITERIA_ID; its list query carries !!-prefixed placeholders such as
		/// !!VisibilityTableFilter.
		/// </summary>
		protected DbSearchComboBox cbVisibilityCriteria;
		protected QUAVORIXLabelControl lblVisibilityCriteria;
		private QUAVORIXLabelControl lblPayment;
		/// <summary>
		/// Offers only payments whose payment_type is 8.
		/// </summary>
		protected DbSearchComboBox cbPayment;
		protected QUAVORIXLabelControl lblRechargeBalanceType;
		/// <summary>
		/// Stores 1 for cash balance or 2 for voucher balance in PREPAY_RECHARGE_BEHAV; these
		/// values come from the fixed item list, not from a query.
		/// </summary>
		protected DbComboBox cbRechargeBalanceType;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		#region Constructors and overrides
		public PaymentsDigitalForm()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}

		/// <summary>
		/// InitializeComponent never assigns components, so it stays null and only the base form's
		/// resources are released.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			// Called outside the disposing check so the base form always releases its own
			// resources.
			base.Dispose(disposing);
		}
		#endregion

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PaymentsDigitalForm));
			this.lblDescription = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
			this.lblCode = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
			this.edDescription = new QUAVORIX.Admin.Components.DbMultiLanguageEdit();
			this.edCode = new QUAVORIX.Admin.Components.DbTextEdit();
			this.cbVisibilityCriteria = new QUAVORIX.Admin.Components.DbSearchComboBox();
			this.lblVisibilityCriteria = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
			this.lblPayment = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
			this.cbPayment = new QUAVORIX.Admin.Components.DbSearchComboBox();
			this.lblRechargeBalanceType = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
			this.cbRechargeBalanceType = new QUAVORIX.Admin.Components.DbComboBox();
			((System.ComponentModel.ISupportInitialize)(this.pnlControls)).BeginInit();
			this.pnlControls.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.edDescription.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.edCode.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.cbVisibilityCriteria.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.cbPayment.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.cbRechargeBalanceType.Properties)).BeginInit();
			this.SuspendLayout();
			// 
			// pnlControls
			// 
			this.pnlControls.Controls.Add(this.lblRechargeBalanceType);
			this.pnlControls.Controls.Add(this.lblPayment);
			this.pnlControls.Controls.Add(this.cbRechargeBalanceType);
			this.pnlControls.Controls.Add(this.cbPayment);
			this.pnlControls.Controls.Add(this.cbVisibilityCriteria);
			this.pnlControls.Controls.Add(this.lblVisibilityCriteria);
			this.pnlControls.Controls.Add(this.edDescription);
			this.pnlControls.Controls.Add(this.lblDescription);
			this.pnlControls.Controls.Add(this.edCode);
			this.pnlControls.Controls.Add(this.lblCode);
			this.pnlControls.Size = new System.Drawing.Size(582, 496);
			this.pnlControls.TabIndex = 0;
			// 
			// dbController
			// 
			this.dbController.DbLanguageTableName = "LAN_DIGITAL_PAYMENTS";
			this.dbController.DbSearchTableAlias = "DEFS";
			this.dbController.DbTableName = "DIGITAL_PAYMENTS";
			this.dbController.SearchStatement = new string[]{ 
				"SELECT ",
				"defs.id,",
				"defs.code, ",
				"COALESCE(lol.description, lsl.description, defs.description) ",
				"FROM ",
				"digital_payments defs",
				"LEFT JOIN lan_digital_payments lol ON (lol.field_name = 'DESCRIPTION' AND lol.language_id = !!CurrentLanguageID AND lol.parent_id = defs.id)",
				"LEFT JOIN lan_digital_payments lsl ON (lsl.field_name = 'DESCRIPTION' AND lsl.language_id = !!MainLanguageID AND lsl.parent_id = defs.id)",
				"WHERE 1=1",
				"ORDER BY defs.code",
			};
			// 
			// lblDescription
			// 
			this.lblDescription.Appearance.Options.UseTextOptions = true;
			this.lblDescription.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
			this.lblDescription.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
			this.lblDescription.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
			this.lblDescription.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
			this.lblDescription.Location = new System.Drawing.Point(12, 57);
			this.lblDescription.Name = "lblDescription";
			this.lblDescription.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
			this.lblDescription.Size = new System.Drawing.Size(128, 26);
			this.lblDescription.TabIndex = 2;
			this.lblDescription.Text = "Description";
			this.lblDescription.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// lblCode
			// 
			this.lblCode.Appearance.Options.UseTextOptions = true;
			this.lblCode.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
			this.lblCode.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
			this.lblCode.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
			this.lblCode.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
			this.lblCode.Location = new System.Drawing.Point(12, 27);
			this.lblCode.Name = "lblCode";
			this.lblCode.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
			this.lblCode.Size = new System.Drawing.Size(128, 26);
			this.lblCode.TabIndex = 0;
			this.lblCode.Text = "Code";
			this.lblCode.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// edDescription
			// 
			this.edDescription.DbController = this.dbController;
			this.edDescription.DbFieldName = "DESCRIPTION";
			this.edDescription.LabelControl = this.lblDescription;
			this.edDescription.Location = new System.Drawing.Point(152, 60);
			this.edDescription.Name = "edDescription";
			this.edDescription.SearchMode = QUAVORIX.Admin.Components.DbSearchMode.Equal;
			this.edDescription.Size = new System.Drawing.Size(330, 20);
			this.edDescription.TabIndex = 3;
			// 
			// edCode
			// 
			this.edCode.DbController = this.dbController;
			this.edCode.DbFieldName = "CODE";
			this.edCode.LabelControl = this.lblCode;
			this.edCode.Location = new System.Drawing.Point(152, 30);
			this.edCode.Name = "edCode";
			this.edCode.SearchMode = QUAVORIX.Admin.Components.DbSearchMode.Like;
			this.edCode.Size = new System.Drawing.Size(88, 20);
			this.edCode.TabIndex = 1;
			// 
			// cbVisibilityCriteria
			// 
			this.cbVisibilityCriteria.AlphanumericSort = true;
			this.cbVisibilityCriteria.ComboFillSql = new string[] {
        "SELECT ",
        "visibility_criteria.id,",
        "visibility_criteria.code,",
        "visibility_criteria.description,",
        "  !!ReadOnlyVisibilityTable",
        "FROM visibility_criteria",
        "LEFT OUTER JOIN visibility_categories vc ON ",
        "  visibility_criteria.visibility_category_id = vc.id",
        "WHERE 1=1",
        "!!VisibilityTableFilter",
        ""};
			this.cbVisibilityCriteria.DbController = this.dbController;
			this.cbVisibilityCriteria.DbFieldName = "VISIBILITY_CRITERIA_ID";
			this.cbVisibilityCriteria.EditWidth = 80;
			this.cbVisibilityCriteria.LabelControl = this.lblVisibilityCriteria;
			this.cbVisibilityCriteria.Location = new System.Drawing.Point(152, 90);
			this.cbVisibilityCriteria.Name = "cbVisibilityCriteria";
			this.cbVisibilityCriteria.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			this.cbVisibilityCriteria.SearchColumnNames = new string[] {
        "Code",
        "Description"};
			this.cbVisibilityCriteria.SearchMode = QUAVORIX.Admin.Components.DbSearchMode.Like;
			this.cbVisibilityCriteria.Size = new System.Drawing.Size(330, 20);
			this.cbVisibilityCriteria.TabIndex = 5;
			this.cbVisibilityCriteria.ToOpenFormName = null;
			// 
			// lblVisibilityCriteria
			// 
			this.lblVisibilityCriteria.Appearance.BackColor = System.Drawing.Color.Transparent;
			this.lblVisibilityCriteria.Appearance.Options.UseBackColor = true;
			this.lblVisibilityCriteria.Appearance.Options.UseTextOptions = true;
			this.lblVisibilityCriteria.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
			this.lblVisibilityCriteria.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
			this.lblVisibilityCriteria.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
			this.lblVisibilityCriteria.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
			this.lblVisibilityCriteria.Location = new System.Drawing.Point(12, 87);
			this.lblVisibilityCriteria.Name = "lblVisibilityCriteria";
			this.lblVisibilityCriteria.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
			this.lblVisibilityCriteria.Size = new System.Drawing.Size(128, 26);
			this.lblVisibilityCriteria.TabIndex = 4;
			this.lblVisibilityCriteria.Text = "Visibility criteria";
			this.lblVisibilityCriteria.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// lblPayment
			// 
			this.lblPayment.Appearance.Options.UseTextOptions = true;
			this.lblPayment.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
			this.lblPayment.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
			this.lblPayment.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
			this.lblPayment.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
			this.lblPayment.Location = new System.Drawing.Point(12, 118);
			this.lblPayment.Name = "lblPayment";
			this.lblPayment.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
			this.lblPayment.Size = new System.Drawing.Size(128, 26);
			this.lblPayment.TabIndex = 7;
			this.lblPayment.Text = "Payment";
			this.lblPayment.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// cbPayment
			// 
			this.cbPayment.AlphanumericSort = true;
			this.cbPayment.ComboFillSql = new string[] {
        "SELECT ",
        "payments.id,",
        "payments.code,",
        "payments.description,",
        "FROM payments",
        "WHERE payments.payment_type = 8",
        "!!VisibilityTableFilter"};
			this.cbPayment.DbController = this.dbController;
			this.cbPayment.DbFieldName = "PAYMENT_ID";
			this.cbPayment.EditWidth = 80;
			this.cbPayment.LabelControl = this.lblPayment;
			this.cbPayment.Location = new System.Drawing.Point(152, 125);
			this.cbPayment.Name = "cbPayment";
			this.cbPayment.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			this.cbPayment.SearchColumnNames = new string[] {
        "Code",
        "Description"};
			this.cbPayment.SearchMode = QUAVORIX.Admin.Components.DbSearchMode.Like;
			this.cbPayment.Size = new System.Drawing.Size(330, 20);
			this.cbPayment.TabIndex = 8;
			this.cbPayment.ToOpenFormName = null;
			// 
			// lblRechargeBalanceType
			// 
			this.lblRechargeBalanceType.Appearance.BackColor = System.Drawing.Color.Transparent;
			this.lblRechargeBalanceType.Appearance.Options.UseBackColor = true;
			this.lblRechargeBalanceType.Appearance.Options.UseTextOptions = true;
			this.lblRechargeBalanceType.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
			this.lblRechargeBalanceType.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
			this.lblRechargeBalanceType.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
			this.lblRechargeBalanceType.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
			this.lblRechargeBalanceType.Location = new System.Drawing.Point(12, 157);
			this.lblRechargeBalanceType.Name = "lblRechargeBalanceType";
			this.lblRechargeBalanceType.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
			this.lblRechargeBalanceType.Size = new System.Drawing.Size(134, 26);
			this.lblRechargeBalanceType.TabIndex = 9;
			this.lblRechargeBalanceType.Text = "Prepay recharge behaviour";
			this.lblRechargeBalanceType.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// cbRechargeBalanceType
			// 
			this.cbRechargeBalanceType.ComboFillSql = null;
			this.cbRechargeBalanceType.DbController = this.dbController;
			this.cbRechargeBalanceType.DbFieldName = "PREPAY_RECHARGE_BEHAV";
			this.cbRechargeBalanceType.LabelControl = this.lblRechargeBalanceType;
			this.cbRechargeBalanceType.Location = new System.Drawing.Point(152, 160);
			this.cbRechargeBalanceType.Name = "cbRechargeBalanceType";
			this.cbRechargeBalanceType.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			this.cbRechargeBalanceType.Properties.Items.AddRange(new DevExpress.XtraEditors.Controls.ImageComboBoxItem[] {
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("Cash balance", 1, -1),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("Voucher balance", 2, -1)});
			this.cbRechargeBalanceType.Properties.PopupSizeable = true;
			this.cbRechargeBalanceType.Size = new System.Drawing.Size(245, 20);
			this.cbRechargeBalanceType.TabIndex = 10;
			// 
			// PaymentsDigitalForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.ClientSize = new System.Drawing.Size(784, 496);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MenuText = "Digital payments";
			this.MinimumSize = new System.Drawing.Size(640, 517);
			this.Name = "PaymentsDigitalForm";
			this.RibbonBigButton = true;
			this.RibbonPageGroupName = "Settlements";
			this.RibbonPageName = "Sale items";
			this.Text = "Digital payments definition";
			this.FillingSearchGrid += new QUAVORIX.Admin.Components.FormBase.FillSearchGridEvent(this.PaymentsDigitalForm_FillingSearchGrid);
			((System.ComponentModel.ISupportInitialize)(this.pnlControls)).EndInit();
			this.pnlControls.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.edDescription.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.edCode.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.cbVisibilityCriteria.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.cbPayment.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.cbRechargeBalanceType.Properties)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		#region Events


		private void PaymentsDigitalForm_FillingSearchGrid(DevExpress.XtraGrid.GridControl grdSearch, DevExpress.XtraGrid.Views.Grid.GridView vwSearch)
		{
			// Sorts the search grid's CODE column as text, so codes keep the same text order as
			// the ORDER BY defs.code in the search statement.
			this.ApplySpecialSortToSearchGrid("CODE", DbSortMode.Default);
		}

		#endregion

	}

}
