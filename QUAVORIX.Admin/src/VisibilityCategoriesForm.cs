/*
 * Builds an admin form for visibility categories: code and description text boxes plus nine check
 * boxes. Each one is bound by field name to the inherited dbController, which targets
 * VISIBILITY_CATEGORIES and searches id, code and description, ordered by code. Both text boxes
 * search in Like mode. All wiring happens in InitializeComponent, which the constructor calls;
 * layout stays suspended until every control is configured.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Windows.Forms;

using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;

using QUAVORIX.Admin.Components;
using QUAVORIX.FrontEnd.UserInterface.Interfaces;
using QUAVORIX.SharedData;
using QUAVORIX.Translation;

namespace QUAVORIX.Admin
{
	/// <summary>
	/// Edits rows of VISIBILITY_CATEGORIES through the inherited dbController, listed by code in
	/// search.
	/// </summary>
	public class VisibilityCategoriesForm : FormBase
	{
		#region Controls

		/// <summary>
		/// Each label is set as the LabelControl of its matching text edit.
		/// </summary>
		protected QUAVORIXLabelControl lblDescription, lblCode;
		/// <summary>
		/// Bound to the CODE and DESCRIPTION columns; code searches on fix, description on each
		/// key.
		/// </summary>
		protected DbTextEdit edDescription, edCode;
		/// <summary>
		/// Each check box maps one APPLY_* column and defaults to checked, so a new category
		/// applies everywhere until cleared.
		/// </summary>
		private DbCheckEdit chApplyArticles;
		/// <summary>
		/// Holds all nine APPLY_* check boxes under the caption "Used by".
		/// </summary>
		private GroupControl grpUsedIn;
		private DbCheckEdit chkApplyProdCenters;
		private DbCheckEdit chkApplyOperators;
		private DbCheckEdit chkApplyPricelevels;
		private DbCheckEdit chkApplyTables;
		private DbCheckEdit chkApplyPopup;
		private DbCheckEdit chkApplyReport;
		private DbCheckEdit chkApplyCustomers;
		private DbCheckEdit chkApplyShopTills;
		/// <summary>
		/// InitializeComponent never assigns this, so it stays null and Dispose must check for
		/// that.
		/// </summary>
		private System.ComponentModel.IContainer components;

		#endregion
		#region Constructors

		/// <summary>
		/// Runs InitializeComponent, which must finish before the form is used because it sets the
		/// controller's table and search statement.
		/// </summary>
		[SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors"), SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity")]
		public VisibilityCategoriesForm()
		{
			// This call is required by the Visual Designer.
			this.InitializeComponent();
		}

		#endregion
		#region Methods

		protected override void Dispose(bool disposing)
		{
			// components stays null when the designer adds no components.
			if (disposing)
				if (this.components != null)
					this.components.Dispose();

			// Always reached so the base form releases its own resources.
			base.Dispose(disposing);
		}

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(VisibilityCategoriesForm));
			this.lblDescription = new QUAVORIXLabelControl();
			this.lblCode = new QUAVORIXLabelControl();
			this.edDescription = new DbTextEdit();
			this.edCode = new DbTextEdit();
			this.chApplyArticles = new DbCheckEdit();
			this.grpUsedIn = new DevExpress.XtraEditors.GroupControl();
			this.chkApplyShopTills = new DbCheckEdit();
			this.chkApplyCustomers = new DbCheckEdit();
			this.chkApplyReport = new DbCheckEdit();
			this.chkApplyPopup = new DbCheckEdit();
			this.chkApplyTables = new DbCheckEdit();
			this.chkApplyPricelevels = new DbCheckEdit();
			this.chkApplyOperators = new DbCheckEdit();
			this.chkApplyProdCenters = new DbCheckEdit();
			((System.ComponentModel.ISupportInitialize)(this.pnlControls)).BeginInit();
			this.pnlControls.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.edDescription.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.edCode.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.chApplyArticles.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.grpUsedIn)).BeginInit();
			this.grpUsedIn.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.chkApplyShopTills.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.chkApplyCustomers.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.chkApplyReport.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.chkApplyPopup.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.chkApplyTables.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.chkApplyPricelevels.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.chkApplyOperators.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.chkApplyProdCenters.Properties)).BeginInit();
			this.SuspendLayout();

			// pnlControls
			this.pnlControls.Controls.Add(this.grpUsedIn);
			this.pnlControls.Controls.Add(this.lblDescription);
			this.pnlControls.Controls.Add(this.lblCode);
			this.pnlControls.Controls.Add(this.edDescription);
			this.pnlControls.Controls.Add(this.edCode);
			this.pnlControls.Size = new System.Drawing.Size(587, 496);
			this.pnlControls.TabIndex = 0;

			// dbController
			this.dbController.DbTableName = "VISIBILITY_CATEGORIES";
			this.dbController.SearchStatement = new string[]{
				"SELECT id,code,description",
				"FROM visibility_categories",
				"ORDER BY code"};

			// lblDescription
			this.lblDescription.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
			this.lblDescription.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
			this.lblDescription.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
			this.lblDescription.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
			this.lblDescription.Location = new System.Drawing.Point(32, 93);
			this.lblDescription.Name = "lblDescription";
			this.lblDescription.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
			this.lblDescription.Size = new System.Drawing.Size(96, 26);
			this.lblDescription.TabIndex = 2;
			this.lblDescription.Text = "Description";
			this.lblDescription.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;

			// lblCode
			this.lblCode.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
			this.lblCode.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
			this.lblCode.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
			this.lblCode.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
			this.lblCode.Location = new System.Drawing.Point(32, 55);
			this.lblCode.Name = "lblCode";
			this.lblCode.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
			this.lblCode.Size = new System.Drawing.Size(96, 26);
			this.lblCode.TabIndex = 0;
			this.lblCode.Text = "Code";
			this.lblCode.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;

			// edDescription
			this.edDescription.DbController = this.dbController;
			this.edDescription.DbFieldName = "DESCRIPTION";
			this.edDescription.LabelControl = this.lblDescription;
			this.edDescription.Location = new System.Drawing.Point(136, 96);
			this.edDescription.Name = "edDescription";
			this.edDescription.SearchMode = QUAVORIX.Admin.Components.DbSearchMode.Like;
			this.edDescription.Size = new System.Drawing.Size(248, 20);
			this.edDescription.TabIndex = 3;

			// edCode
			this.edCode.DbController = this.dbController;
			this.edCode.DbFieldName = "CODE";
			this.edCode.LabelControl = this.lblCode;
			this.edCode.Location = new System.Drawing.Point(136, 58);
			this.edCode.Name = "edCode";
			this.edCode.SearchMode = QUAVORIX.Admin.Components.DbSearchMode.Like;
			this.edCode.Size = new System.Drawing.Size(104, 20);
			this.edCode.TabIndex = 1;

			// chApplyArticles
			this.chApplyArticles.DbController = this.dbController;
			this.chApplyArticles.DbFieldName = "APPLY_ARTICLES";
			this.chApplyArticles.DefaultValue = true;
			this.chApplyArticles.Location = new System.Drawing.Point(16, 32);
			this.chApplyArticles.Name = "chApplyArticles";
			this.chApplyArticles.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
			this.chApplyArticles.Properties.Appearance.Options.UseBackColor = true;
			this.chApplyArticles.Properties.Appearance.Options.UseFont = true;
			this.chApplyArticles.Properties.Caption = "Articles, discounts, menus";
			this.chApplyArticles.Size = new System.Drawing.Size(272, 19);
			this.chApplyArticles.TabIndex = 0;

			// grpUsedIn
			this.grpUsedIn.Controls.Add(this.chkApplyShopTills);
			this.grpUsedIn.Controls.Add(this.chkApplyCustomers);
			this.grpUsedIn.Controls.Add(this.chkApplyReport);
			this.grpUsedIn.Controls.Add(this.chkApplyPopup);
			this.grpUsedIn.Controls.Add(this.chkApplyTables);
			this.grpUsedIn.Controls.Add(this.chkApplyPricelevels);
			this.grpUsedIn.Controls.Add(this.chkApplyOperators);
			this.grpUsedIn.Controls.Add(this.chkApplyProdCenters);
			this.grpUsedIn.Controls.Add(this.chApplyArticles);
			this.grpUsedIn.Location = new System.Drawing.Point(24, 153);
			this.grpUsedIn.Name = "grpUsedIn";
			this.grpUsedIn.Size = new System.Drawing.Size(552, 273);
			this.grpUsedIn.TabIndex = 4;
			this.grpUsedIn.Text = "Used by";

			// chkApplyShopTills
			this.chkApplyShopTills.DbController = this.dbController;
			this.chkApplyShopTills.DbFieldName = "APPLY_SHOPTILLS";
			this.chkApplyShopTills.DefaultValue = true;
			this.chkApplyShopTills.Location = new System.Drawing.Point(16, 240);
			this.chkApplyShopTills.Name = "chkApplyShopTills";
			this.chkApplyShopTills.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
			this.chkApplyShopTills.Properties.Appearance.Options.UseBackColor = true;
			this.chkApplyShopTills.Properties.Appearance.Options.UseFont = true;
			this.chkApplyShopTills.Properties.Caption = "Shops and tills (search)";
			this.chkApplyShopTills.Size = new System.Drawing.Size(272, 19);
			this.chkApplyShopTills.TabIndex = 8;

			// chkApplyCustomers
			this.chkApplyCustomers.DbController = this.dbController;
			this.chkApplyCustomers.DbFieldName = "APPLY_CUSTOMERS";
			this.chkApplyCustomers.DefaultValue = true;
			this.chkApplyCustomers.Location = new System.Drawing.Point(16, 214);
			this.chkApplyCustomers.Name = "chkApplyCustomers";
			this.chkApplyCustomers.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
			this.chkApplyCustomers.Properties.Appearance.Options.UseBackColor = true;
			this.chkApplyCustomers.Properties.Appearance.Options.UseFont = true;
			this.chkApplyCustomers.Properties.Caption = "Customers";
			this.chkApplyCustomers.Size = new System.Drawing.Size(272, 19);
			this.chkApplyCustomers.TabIndex = 7;

			// chkApplyReport
			this.chkApplyReport.DbController = this.dbController;
			this.chkApplyReport.DbFieldName = "APPLY_REPORTS";
			this.chkApplyReport.DefaultValue = true;
			this.chkApplyReport.Location = new System.Drawing.Point(16, 188);
			this.chkApplyReport.Name = "chkApplyReport";
			this.chkApplyReport.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
			this.chkApplyReport.Properties.Appearance.Options.UseBackColor = true;
			this.chkApplyReport.Properties.Appearance.Options.UseFont = true;
			this.chkApplyReport.Properties.Caption = "Reports";
			this.chkApplyReport.Size = new System.Drawing.Size(272, 19);
			this.chkApplyReport.TabIndex = 6;

			// chkApplyPopup
			this.chkApplyPopup.DbController = this.dbController;
			this.chkApplyPopup.DbFieldName = "APPLY_POPUP";
			this.chkApplyPopup.DefaultValue = true;
			this.chkApplyPopup.Location = new System.Drawing.Point(16, 162);
			this.chkApplyPopup.Name = "chkApplyPopup";
			this.chkApplyPopup.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
			this.chkApplyPopup.Properties.Appearance.Options.UseBackColor = true;
			this.chkApplyPopup.Properties.Appearance.Options.UseFont = true;
			this.chkApplyPopup.Properties.Caption = "Popup layers";
			this.chkApplyPopup.Size = new System.Drawing.Size(272, 19);
			this.chkApplyPopup.TabIndex = 5;

			// chkApplyTables
			this.chkApplyTables.DbController = this.dbController;
			this.chkApplyTables.DbFieldName = "APPLY_TABLES";
			this.chkApplyTables.DefaultValue = true;
			this.chkApplyTables.Location = new System.Drawing.Point(16, 136);
			this.chkApplyTables.Name = "chkApplyTables";
			this.chkApplyTables.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
			this.chkApplyTables.Properties.Appearance.Options.UseBackColor = true;
			this.chkApplyTables.Properties.Appearance.Options.UseFont = true;
			this.chkApplyTables.Properties.Caption = "Restaurant halls, table groups";
			this.chkApplyTables.Size = new System.Drawing.Size(272, 19);
			this.chkApplyTables.TabIndex = 4;

			// chkApplyPricelevels
			this.chkApplyPricelevels.DbController = this.dbController;
			this.chkApplyPricelevels.DbFieldName = "APPLY_PRICELEVELS";
			this.chkApplyPricelevels.DefaultValue = true;
			this.chkApplyPricelevels.Location = new System.Drawing.Point(16, 110);
			this.chkApplyPricelevels.Name = "chkApplyPricelevels";
			this.chkApplyPricelevels.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
			this.chkApplyPricelevels.Properties.Appearance.Options.UseBackColor = true;
			this.chkApplyPricelevels.Properties.Appearance.Options.UseFont = true;
			this.chkApplyPricelevels.Properties.Caption = "Pricelevels";
			this.chkApplyPricelevels.Size = new System.Drawing.Size(272, 19);
			this.chkApplyPricelevels.TabIndex = 3;

			// chkApplyOperators
			this.chkApplyOperators.DbController = this.dbController;
			this.chkApplyOperators.DbFieldName = "APPLY_OPERATORS";
			this.chkApplyOperators.DefaultValue = true;
			this.chkApplyOperators.Location = new System.Drawing.Point(16, 84);
			this.chkApplyOperators.Name = "chkApplyOperators";
			this.chkApplyOperators.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
			this.chkApplyOperators.Properties.Appearance.Options.UseBackColor = true;
			this.chkApplyOperators.Properties.Appearance.Options.UseFont = true;
			this.chkApplyOperators.Properties.Caption = "Operators";
			this.chkApplyOperators.Size = new System.Drawing.Size(272, 19);
			this.chkApplyOperators.TabIndex = 2;

			// chkApplyProdCenters
			this.chkApplyProdCenters.DbController = this.dbController;
			this.chkApplyProdCenters.DbFieldName = "APPLY_PRODCENTERS";
			this.chkApplyProdCenters.DefaultValue = true;
			this.chkApplyProdCenters.Location = new System.Drawing.Point(16, 58);
			this.chkApplyProdCenters.Name = "chkApplyProdCenters";
			this.chkApplyProdCenters.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
			this.chkApplyProdCenters.Properties.Appearance.Options.UseBackColor = true;
			this.chkApplyProdCenters.Properties.Appearance.Options.UseFont = true;
			this.chkApplyProdCenters.Properties.Caption = "Production centers, shared printers";
			this.chkApplyProdCenters.Size = new System.Drawing.Size(272, 19);
			this.chkApplyProdCenters.TabIndex = 1;

			// form
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.ClientSize = new System.Drawing.Size(784, 496);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MenuText = "Visibility &categories";
			this.MinimumSize = new System.Drawing.Size(640, 517);
			this.Name = "VisibilityCategoriesForm";
			this.RibbonPageGroupName = "Visibility";
			this.RibbonPageName = "Environment";
			this.Text = "Visibility categories definition";
			((System.ComponentModel.ISupportInitialize)(this.pnlControls)).EndInit();
			this.pnlControls.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.edDescription.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.edCode.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.chApplyArticles.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.grpUsedIn)).EndInit();
			this.grpUsedIn.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.chkApplyShopTills.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.chkApplyCustomers.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.chkApplyReport.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.chkApplyPopup.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.chkApplyTables.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.chkApplyPricelevels.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.chkApplyOperators.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.chkApplyProdCenters.Properties)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		#endregion
	}
}
