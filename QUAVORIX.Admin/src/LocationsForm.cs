/*
 * Edits rows of the LOCATIONS table through the base form's dbController, with editors bound to
 * CODE, DESCRIPTION and REGION_ID, the last picked from the regions table. The designer setup
 * hooks the base FillingSearchGrid event, whose handler switches the search grid's CODE column to
 * a custom ascending sort and attaches CustomColumnSort, which orders codes with AlphanumComparer.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using QUAVORIX.Admin.Components;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using QUAVORIX.Utilities;

namespace QUAVORIX.Admin
{
	/// <summary>
	/// UI Form for maintaining locations
	/// </summary>
	public class LocationsForm : FormBase
	{
		#region Components

		/// <summary>
		/// Bound to CODE; its regex mask accepts only letters, digits, underscore, slash and
		/// hyphen.
		/// </summary>
		protected DbTextEdit edCode;

		protected DbTextEdit edDescription;

		protected QUAVORIXLabelControl lblCode;

		protected QUAVORIXLabelControl lblDescription;

		protected QUAVORIXLabelControl lblRegion;

		/// <summary>
		/// Stores REGION_ID, chosen from the rows that ComboFillSql lists.
		/// </summary>
		protected DbSearchComboBox cbRegion;

		#endregion

		#region Private Variables

		private System.ComponentModel.IContainer components;

		#endregion

		#region Constructor / Dispose

		/// <summary>
		/// Constructor
		/// </summary>
		public LocationsForm()
		{
			InitializeComponent();
		}

		#endregion

		private void LocationsFormFillingSearchGrid(GridControl grdSearch, GridView vwSearch)
		{
			GridView view = GetSearchGridView();
			// The search view may be absent or may lack a CODE column, and then the default sort
			// is left in place.
			if (view?.Columns["CODE"] != null)
			{
				// The grid raises CustomColumnSort for this column only when its sort mode is
				// Custom, so this line must stay before the handler can take effect.
				view.Columns["CODE"].SortMode = ColumnSortMode.Custom;
				// Sets an initial ascending sort on CODE, so the search results open ordered by
				// the custom comparison.
				view.Columns["CODE"].SortOrder = DevExpress.Data.ColumnSortOrder.Ascending;
				GetSearchGridView().CustomColumnSort += CustomColumnSort;
			}
		}

		public void CustomColumnSort(object sender, CustomColumnSortEventArgs e)
		{
			// Any column set to custom sort reaches this handler, so only CODE is ordered here and
			// the rest fall back to the default.
			if (e.Column.FieldName.Equals("CODE", StringComparison.OrdinalIgnoreCase))
			{
				// Numbers inside codes compare by value, so "A2" sorts before "A10".
				e.Result = AlphanumComparer.Instance.Compare(e.Value1, e.Value2);
				// Without Handled the grid ignores Result and falls back to its own comparison.
				e.Handled = true;
			}
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// The container is disposed only on an explicit Dispose call, not on the finalizer
			// path.
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Designer Generated Code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(LocationsForm));
			this.edCode = new DbTextEdit();
			this.lblCode = new QUAVORIXLabelControl();
			this.edDescription = new DbTextEdit();
			this.lblDescription = new QUAVORIXLabelControl();
			this.lblRegion = new QUAVORIXLabelControl();
			this.cbRegion = new DbSearchComboBox();
			((System.ComponentModel.ISupportInitialize)(this.pnlControls)).BeginInit();
			this.pnlControls.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.edCode.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.edDescription.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.cbRegion.Properties)).BeginInit();
			this.SuspendLayout();
			// 
			// pnlControls
			// 
			this.pnlControls.Controls.Add(this.cbRegion);
			this.pnlControls.Controls.Add(this.lblRegion);
			this.pnlControls.Controls.Add(this.lblDescription);
			this.pnlControls.Controls.Add(this.lblCode);
			this.pnlControls.Controls.Add(this.edDescription);
			this.pnlControls.Controls.Add(this.edCode);
			this.pnlControls.Size = new System.Drawing.Size(582, 483);
			// 
			// dbController
			// 
			this.dbController.DbTableName = "LOCATIONS";
			this.dbController.SearchColumnNames = new string[] {
				"Code",
				"Description"};
			this.dbController.SearchStatement = new string[] {
				"SELECT id,code,description, ",
				"!!ReadOnlyLocations",
				"FROM locations ",
				"!!LocationsFilter"};
			// 
			// edCode
			// 
			this.edCode.DbController = this.dbController;
			this.edCode.DbFieldName = "CODE";
			this.edCode.LabelControl = this.lblCode;
			this.edCode.Location = new System.Drawing.Point(119, 14);
			this.edCode.Name = "edCode";
			this.edCode.Properties.Mask.EditMask = "[a-zA-Z0-9_/-]*";
			this.edCode.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.RegEx;
			this.edCode.SearchMode = DbSearchMode.Like;
			this.edCode.Size = new System.Drawing.Size(104, 20);
			this.edCode.TabIndex = 1;
			// 
			// lblCode
			// 
			this.lblCode.Appearance.Options.UseTextOptions = true;
			this.lblCode.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
			this.lblCode.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
			this.lblCode.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
			this.lblCode.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Horizontal;
			this.lblCode.Location = new System.Drawing.Point(15, 10);
			this.lblCode.Name = "lblCode";
			this.lblCode.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
			this.lblCode.Size = new System.Drawing.Size(96, 26);
			this.lblCode.TabIndex = 0;
			this.lblCode.Text = "Code";
			this.lblCode.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// edDescription
			// 
			this.edDescription.DbController = this.dbController;
			this.edDescription.DbFieldName = "DESCRIPTION";
			this.edDescription.LabelControl = this.lblDescription;
			this.edDescription.Location = new System.Drawing.Point(119, 57);
			this.edDescription.Name = "edDescription";
			this.edDescription.SearchMode = DbSearchMode.Like;
			this.edDescription.Size = new System.Drawing.Size(248, 20);
			this.edDescription.TabIndex = 3;
			// 
			// lblDescription
			// 
			this.lblDescription.Appearance.Options.UseTextOptions = true;
			this.lblDescription.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
			this.lblDescription.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
			this.lblDescription.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
			this.lblDescription.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Horizontal;
			this.lblDescription.Location = new System.Drawing.Point(15, 53);
			this.lblDescription.Name = "lblDescription";
			this.lblDescription.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
			this.lblDescription.Size = new System.Drawing.Size(96, 26);
			this.lblDescription.TabIndex = 2;
			this.lblDescription.Text = "Description";
			this.lblDescription.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// lblRegion
			// 
			this.lblRegion.Appearance.Options.UseTextOptions = true;
			this.lblRegion.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
			this.lblRegion.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
			this.lblRegion.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
			this.lblRegion.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Horizontal;
			this.lblRegion.Location = new System.Drawing.Point(15, 96);
			this.lblRegion.Name = "lblRegion";
			this.lblRegion.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
			this.lblRegion.Size = new System.Drawing.Size(96, 26);
			this.lblRegion.TabIndex = 4;
			this.lblRegion.Text = "Region";
			this.lblRegion.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// cbRegion
			// 
			this.cbRegion.AlphanumericSort = true;
			this.cbRegion.ComboFillSql = new string[] {
				"SELECT id, code, description ",
				"FROM regions ",
				"!!RegionsFilter"};
			this.cbRegion.DbController = this.dbController;
			this.cbRegion.DbFieldName = "REGION_ID";
			this.cbRegion.EditWidth = 80;
			this.cbRegion.LabelControl = this.lblRegion;
			this.cbRegion.Location = new System.Drawing.Point(119, 100);
			this.cbRegion.Name = "cbRegion";
			this.cbRegion.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
			new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			this.cbRegion.SearchColumnNames = new string[] {
				"Code",
				"Description"};
			this.cbRegion.SearchMode = DbSearchMode.Like;
			this.cbRegion.Size = new System.Drawing.Size(248, 20);
			this.cbRegion.TabIndex = 5;
			this.cbRegion.ToOpenFormName = null;
			// 
			// LocationsForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.ClientSize = new System.Drawing.Size(784, 483);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MenuText = "Locations";
			this.MinimumSize = new System.Drawing.Size(640, 516);
			this.Name = "LocationsForm";
			this.RibbonPageGroupName = "Visibility";
			this.RibbonPageName = "Environment";
			this.Text = "Locations definition";
			this.FillingSearchGrid += LocationsFormFillingSearchGrid;
			((System.ComponentModel.ISupportInitialize)(this.pnlControls)).EndInit();
			this.pnlControls.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.edCode.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.edDescription.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.cbRegion.Properties)).EndInit();
			this.ResumeLayout(false);

		}

		#endregion
	}
}
